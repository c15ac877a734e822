using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ble_hub.Tests
{
    // Drives the real FormMain as a user does, from a temporary working directory
    // that holds the config file at the form's default path.
    public class FormMainTests : IDisposable
    {
        /// <summary>
        /// Off Windows "C:" is just a folder name, so this path is relative and resolves inside the
        /// temporary directory.
        /// </summary>
        private const string ConfigPath = "C:/inetpub/wwwroot/360/bluetoothle_devices.json";
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private FormMain form;

        public FormMainTests()
        {
            Directory.CreateDirectory(Path.Combine(directory, Path.GetDirectoryName(ConfigPath)));
            Environment.CurrentDirectory = directory;
            File.WriteAllText(ConfigPath, Config("Trainer", "HRM"));
        }

        /// <summary>
        /// The form is closed before the folder is deleted so its threads stop first; clearing
        /// BLE_DEVICES leaves the next test without sensors unless it calls Open with some.
        /// </summary>
        public void Dispose()
        {
            form?.Close();
            Environment.SetEnvironmentVariable("BLE_DEVICES", null);
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(directory, true);
        }

        /// <summary>
        /// Trainer at index 0 (service 1826, characteristic 2ad2, value 0), heart rate at index 1
        /// (180d, 2a37, value 72); only the names vary.
        /// </summary>
        private static string Config(string trainer, string heartRate)
        {
            return "{\"devices\":[{\"dev_name\":\"" + trainer + "\",\"service_id\":\"1826\",\"char_id\":\"2ad2\",\"value\":\"0\"},"
                + "{\"dev_name\":\"" + heartRate + "\",\"service_id\":\"180d\",\"char_id\":\"2a37\",\"value\":\"72\"}]}";
        }

        private void Open(string sensors = null)
        {
            if (sensors != null)
            {
                File.WriteAllText("sensors.txt", sensors);
                Environment.SetEnvironmentVariable("BLE_DEVICES", Path.GetFullPath("sensors.txt"));
            }
            form = new FormMain();
            form.Show();
        }

        private Control Find(string name) => form.Controls.Find(name, true).Single();
        private string Text(string name) => Find(name).Text;
        private void Type(string name, string text) => Find(name).Text = text;
        /// <summary>
        /// PerformClick raises Click only on a button that can be selected, so clicking a disabled
        /// button does nothing.
        /// </summary>
        private void Click(string name) => ((Button)Find(name)).PerformClick();

        /// <summary>
        /// Polls every 20 ms, running Application.DoEvents between checks so the window handles its
        /// messages; after ten seconds the final assertion fails.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            for (var end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
            Assert.True(done());
        }

        [Fact]
        public void StartShowsTheDefaultFileAndTheBounds()
        {
            Open();
            var names = new[] { "TSDevName", "TSServiceId", "TSCharId", "TSValue", "HRDevName", "HRServiceId", "HRCharId", "HRValue",
                "SpeedMin", "SpeedMax", "HRMin", "HRMax" };
            Assert.Equal(new[] { "Trainer", "1826", "2ad2", "0", "HRM", "180d", "2a37", "72", "0", "20", "60", "150" },
                names.Select(name => Text("textBox" + name)));
            Assert.False(Find("buttonLoad").Enabled);
            Assert.False(Find("buttonSave").Enabled);
        }

        [Fact]
        public void LoadFillsTheFieldsFromTheFileAtFilePath()
        {
            File.WriteAllText("other.json", Config("Bike", "Belt"));
            Open();
            Type("textBoxFilePath", "other.json");
            Assert.True(Find("buttonLoad").Enabled);
            Click("buttonLoad");
            Assert.Equal("Bike", Text("textBoxTSDevName"));
            Assert.Equal("Belt", Text("textBoxHRDevName"));
            Assert.False(Find("buttonLoad").Enabled);
        }

        /// <summary>
        /// JToken.ToString indents, so the file must be the indented config text, properties in the
        /// same order, with only 180d changed to 180e.
        /// </summary>
        [Fact]
        public void SaveWritesTheFieldsIntoTheFileAtFilePath()
        {
            Open();
            Type("textBoxHRServiceId", "180e");
            Assert.True(Find("buttonSave").Enabled);
            Type("textBoxFilePath", "saved.json");
            Click("buttonSave");
            Assert.Equal(JToken.Parse(Config("Trainer", "HRM").Replace("180d", "180e")).ToString(), File.ReadAllText("saved.json"));
            Assert.False(Find("buttonSave").Enabled);
        }

        /// <summary>
        /// Save recreates the deleted default file in its existing folder; a path in a missing
        /// folder fails on both Load and Save, keeping "Bike" in the field and adding one output
        /// line for each.
        /// </summary>
        [Fact]
        public void AMissingFileOrFolderIsReportedAndTheFormGoesOn()
        {
            File.Delete(ConfigPath);
            Open();
            Assert.Contains("bluetoothle_devices.json", Text("textBoxOutput"));
            Type("textBoxTSDevName", "Bike");
            Click("buttonSave");
            Assert.Equal("Bike", (string)JObject.Parse(File.ReadAllText(ConfigPath))["devices"][0]["dev_name"]);

            Type("textBoxFilePath", "missing/other.json");
            Click("buttonLoad");
            Click("buttonSave");
            Application.DoEvents();
            Assert.Equal("Bike", Text("textBoxTSDevName"));
            Assert.Equal(2, Text("textBoxOutput").Split('\n').Count(line => line.Contains("missing/other.json")));
        }

        [Fact]
        public void SimulateStepsBetweenMinAndMaxUntilStopped()
        {
            Open();
            Type("textBoxSpeedMax", "");
            Type("textBoxSpeedMax", "2");
            Type("textBoxHRMin", "70");
            Type("textBoxHRMax", "73");
            Click("buttonSimulate");
            Assert.Equal("Simulating sensor inputs ......\r\n", Text("textBoxOutput"));
            Assert.Equal("Stop", Text("buttonSimulate"));
            Assert.False(Find("buttonConnect").Enabled);

            // A pair is recorded only when it differs from the last, so repeated ticks leave no
            // trace; with speed 0 to 2 and heart rate 70 to 73 the values climb to both maxima,
            // fall to both minima and rise again.
            var shown = new List<string> { "0 72" };
            WaitFor(() =>
            {
                string values = Text("textBoxTSValue") + " " + Text("textBoxHRValue");
                if (values != shown.Last()) shown.Add(values);
                return shown.Count == 7;
            });
            Assert.Equal(new[] { "0 72", "1 73", "2 73", "2 72", "1 71", "0 70", "1 71" }, shown);

            Thread.Sleep(700); // the window is busy when the next values come and Stop is pressed
            Click("buttonSimulate");
            Application.DoEvents();
            // After Stop the file must hold the values on screen, even though a tick came while
            // the window was busy.
            var devices = JObject.Parse(File.ReadAllText(ConfigPath))["devices"];
            Assert.Equal(Text("textBoxTSValue") + " " + Text("textBoxHRValue"), devices[0]["value"] + " " + devices[1]["value"]);
            Assert.EndsWith("Simulating stopped.\r\n", Text("textBoxOutput"));
            Assert.Equal("Simulate", Text("buttonSimulate"));
            Assert.True(Find("buttonConnect").Enabled);
        }

        /// <summary>
        /// Each line's notifications arrive half a second apart once Connect subscribes; the hex
        /// strings are bytes, so HRM's 0048 and 004b show as Heart Rate 0 - 72 and 0 - 75, and the
        /// last values, 63 and 75, stay in the file after Stop.
        /// </summary>
        [Fact]
        public void ConnectShowsAndWritesTheSensorsValuesUntilStopped()
        {
            Open("Trainer 1826 2ad2 Notify 0000e803 0000d007\nHRM 180d 2a37 Notify 0048 004b\n");
            Click("buttonConnect");
            Assert.Equal("Stop", Text("buttonConnect"));
            Assert.False(Find("buttonSimulate").Enabled);
            WaitFor(() => Text("textBoxTSValue") == "63" && Text("textBoxHRValue") == "75");

            Click("buttonConnect");
            string output = Text("textBoxOutput");
            Assert.StartsWith("Connecting all sensors ......\r\n"
                + "Pair with Trainer ...... succeeded!\r\nFound service 1826 on device Trainer\r\n"
                + "Notify poroperty 2ad2 found in service 1826 on device Trainer\r\nConnected!!!\r\n"
                + "Pair with HRM ...... succeeded!\r\nFound service 180d on device HRM\r\n"
                + "Notify poroperty 2a37 found in service 180d on device HRM\r\nConnected!!!\r\n", output);
            foreach (string line in new[] { "Cyclinge 45 km/h", "Cyclinge 63 km/h", "Heart Rate 0 - 72", "Heart Rate 0 - 75" })
                Assert.Contains("---Notify from " + line + "\r\n", output);
            Assert.EndsWith("Disconnected with all sensors.\r\n", output);
            var devices = JObject.Parse(File.ReadAllText(ConfigPath))["devices"];
            Assert.Equal("63 75", devices[0]["value"] + " " + devices[1]["value"]);
            Assert.Equal("Connect", Text("buttonConnect"));
            Assert.True(Find("buttonSimulate").Enabled);
        }

        [Fact]
        public void ConnectPassesOverUnreachableUnnotifyingAndUnconfiguredDevices()
        {
            Open("Scale 181d 2a9d Notify 01\nTrainer\nHRM 180d 2a37 Read 0048\nHRM 180d 2a37 Notify 0050\n");
            Click("buttonConnect");
            WaitFor(() => Text("textBoxOutput").Contains("Connected!!!"));
            Assert.StartsWith("Connecting all sensors ......\r\nPair with Trainer ...... failed!\r\n"
                + "Pair with HRM ...... succeeded!\r\nFound service 180d on device HRM\r\n"
                + "Pair with HRM ...... succeeded!\r\nFound service 180d on device HRM\r\n"
                + "Notify poroperty 2a37 found in service 180d on device HRM\r\nConnected!!!\r\n", Text("textBoxOutput"));
        }

        /// <summary>
        /// HRM sends twenty notifications with heart rates 80 to 99; after Close the config file
        /// must not change during the next 1.5 s and no thread may throw.
        /// </summary>
        [Theory]
        [InlineData("buttonSimulate")]
        [InlineData("buttonConnect")]
        public void ClosingTheWindowStopsTheThreadThatWritesTheFile(string button)
        {
            Exception failed = null;
            // Exceptions on background threads reach UnhandledException, not the test, so they are
            // captured and asserted after the wait.
            UnhandledExceptionEventHandler onFailure = (sender, e) => failed = (Exception)e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += onFailure;
            Open("HRM 180d 2a37 Notify " + string.Join(" ", Enumerable.Range(80, 20).Select(hr => "00" + hr.ToString("x2"))));
            Click(button);
            // Close as soon as a value comes in: a sensor's notification is shown before the connecting thread takes it.
            WaitFor(() => Text("textBoxOutput").Contains("---Notify") || Text("textBoxHRValue") != "72");
            form.Close();
            string written = File.ReadAllText(ConfigPath);
            Thread.Sleep(1500);
            AppDomain.CurrentDomain.UnhandledException -= onFailure;
            Assert.Null(failed);
            Assert.Equal(written, File.ReadAllText(ConfigPath));
        }
    }
}
