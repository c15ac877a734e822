/*
 * A two-sensor relay that writes a speed and a heart-rate value into a JSON file, taking them
 * either from live Bluetooth LE notifications or from a built-in simulator. configData is the
 * shared state: index 0 always holds the trainer-speed device and index 1 the heart-rate device,
 * and both modes write their values there. The UI thread loads, edits and saves the device
 * settings, and a worker thread started by Connect or Simulate updates the values and rewrites the
 * file. Disabling the other button keeps Connect and Simulate from running together, and closing
 * the form stops both workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Windows.Devices.Bluetooth;
using Windows.Devices.Enumeration;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;
using System.Threading;

namespace ble_hub
{
    public partial class FormMain : Form
    {
        private string configFile = @"C:/inetpub/wwwroot/360/bluetoothle_devices.json";
        /// <summary>
        /// Seeded with two empty devices so that indices 0 and 1 exist even if the first load
        /// fails.
        /// </summary>
        private BluetoothLEHub configData = new BluetoothLEHub { devices = new List<BluetoothLEHubDevice> { new BluetoothLEHubDevice(), new BluetoothLEHubDevice() } };
        private Thread threadSim;
        /// <summary>
        /// Loop flag read by SimulateThreadProc; clearing it ends the loop within one 500 ms sleep.
        /// </summary>
        private bool threadSimRunning = false;
        private int speedMin = 0;
        private int speedMax = 20;
        private int hrMin = 60;
        private int hrMax = 150;
        private Thread threadConnect;
        /// <summary>
        /// Loop flag read by ConnectThreadProc and OutputAppend; clearing it ends polling and stops
        /// further log output.
        /// </summary>
        private bool threadConnectRunning = false;
        /// <summary>
        /// Reset when a connect run starts and incremented once for each characteristic that
        /// accepts notifications.
        /// </summary>
        private int sensorsFound;
        private BluetoothLEDevice bleDeviceCycling = null;
        private BluetoothLEDevice bleDeviceHeartRate = null;

        public FormMain()
        {
            InitializeComponent();
            
            // Assigning the path raises textBoxFilePath_TextChanged, which sets configFile and
            // enables both buttons.
            textBoxFilePath.Text = configFile;
            LoadConfig();
            // Disabled after LoadConfig because loading fills the device boxes, and their
            // TextChanged handlers would otherwise leave Save enabled.
            buttonLoad.Enabled = false;
            buttonSave.Enabled = false;

            // Each assignment raises the matching TextChanged handler, which parses the same
            // number back into the field.
            textBoxSpeedMin.Text = speedMin.ToString();
            textBoxSpeedMax.Text = speedMax.ToString();
            textBoxHRMin.Text = hrMin.ToString();
            textBoxHRMax.Text = hrMax.ToString();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both stops join their threads; new Thread creates foreground threads, so a running
            // worker would keep the process alive after the form closes.
            StopSimulate();
            StopConnect();
        }

        private void textBoxSensors_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxFilePath_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so later saves, including the workers' automatic saves, go
            // to the path as typed, even before Load is pressed.
            configFile = textBoxFilePath.Text;
            buttonLoad.Enabled = true;
            buttonSave.Enabled = true;
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            LoadConfig();
            buttonLoad.Enabled = false;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveConfig(true);
            buttonSave.Enabled = false;
        }

        /// <summary>
        /// Reads configFile and copies both devices' fields into the text boxes. An IOException is
        /// logged and leaves configData and the boxes unchanged. The JSON must hold at least two
        /// devices, ordered speed then heart rate.
        /// </summary>
        private void LoadConfig()
        {
            string s;
            try
            {
                s = File.ReadAllText(configFile);
            }
            catch (IOException ex)
            {
                textBoxOutput.AppendText(ex.Message + "\r\n");
                return;
            }
            configData = Newtonsoft.Json.JsonConvert.DeserializeObject<BluetoothLEHub>(s);
            textBoxTSDevName.Text = configData.devices[0].dev_name;
            textBoxTSServiceId.Text = configData.devices[0].service_id;
            textBoxTSCharId.Text = configData.devices[0].char_id;
            textBoxTSValue.Text = configData.devices[0].value;
            textBoxHRDevName.Text = configData.devices[1].dev_name;
            textBoxHRServiceId.Text = configData.devices[1].service_id;
            textBoxHRCharId.Text = configData.devices[1].char_id;
            textBoxHRValue.Text = configData.devices[1].value;
        }

        /// <summary>
        /// Serializes configData as indented JSON over configFile. fromUI is true only from the
        /// Save button; the workers pass false so they never read controls off the UI thread and
        /// only write the values they have already stored.
        /// </summary>
        private void SaveConfig(bool fromUI)
        {
            if (fromUI)
            {
                configData.devices[0].dev_name = textBoxTSDevName.Text;
                configData.devices[0].service_id = textBoxTSServiceId.Text;
                configData.devices[0].char_id = textBoxTSCharId.Text;
                configData.devices[0].value = textBoxTSValue.Text;
                configData.devices[1].dev_name = textBoxHRDevName.Text;
                configData.devices[1].service_id = textBoxHRServiceId.Text;
                configData.devices[1].char_id = textBoxHRCharId.Text;
                configData.devices[1].value = textBoxHRValue.Text;
            }
            string s = Newtonsoft.Json.JsonConvert.SerializeObject(configData, Newtonsoft.Json.Formatting.Indented);
            try
            {
                File.WriteAllText(configFile, s);
            }
            catch (IOException ex)
            {
                // BeginInvoke posts the message to the UI thread, since the workers also call this
                // method.
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    textBoxOutput.AppendText(ex.Message + "\r\n");
                });
            }
        }

        private void textBoxTSDevName_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void textBoxTSServiceId_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void textBoxTSCharId_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void textBoxHRDevName_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void textBoxHRServiceId_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void textBoxHRCharId_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        /// <summary>
        /// Toggles on the button caption. While simulating, Connect is disabled because both modes
        /// write the same values and file.
        /// </summary>
        private void buttonSimulate_Click(object sender, EventArgs e)
        {
            if (buttonSimulate.Text == "Stop")
            {
                StopSimulate();
                buttonSimulate.Text = "Simulate";
                buttonConnect.Enabled = true;
                textBoxOutput.AppendText("Simulating stopped.\r\n");
            }
            else
            {
                StartSimulate();
                buttonSimulate.Text = "Stop";
                buttonConnect.Enabled = false;
                textBoxOutput.Clear();
                textBoxOutput.AppendText("Simulating sensor inputs ......\r\n");
            }
        }

        private void StartSimulate()
        {
            // Returns early if a simulation thread already exists, so one worker runs at most.
            if (threadSim != null) return;
            // Starts speed at 0 and heart rate at 72 so the int.Parse calls in the loop get
            // numeric text on their first pass.
            configData.devices[0].value = "0";
            configData.devices[1].value = "72";
            threadSimRunning = true;
            threadSim = new Thread(SimulateThreadProc);
            threadSim.Start();
        }

        private void StopSimulate()
        {
            if (threadSim != null)
            {
                threadSimRunning = false;
                // Waits for the loop to see the cleared flag, at most one sleep. Nulling the field
                // lets StartSimulate run again.
                threadSim.Join();
                threadSim = null;
            }
        }

        /// <summary>
        /// Every 500 ms, moves each value one step toward its current bound and reverses at that
        /// bound, then shows both values and saves the file. Bounds are read each tick, so edits
        /// apply at once. Example with speedMax 20 going up: 19 becomes 20; at 20 the mode flips
        /// and the value stays 20 for that tick; the next tick gives 19.
        /// </summary>
        public void SimulateThreadProc()
        {
            int speedMode = 0;      // 0:up, 1:down
            int hrMode = 0;         // 0:up, 1:down

            while (threadSimRunning)
            {
                // Simulate Trainer Speed
                int speed = int.Parse(configData.devices[0].value);
                if (speedMode == 0)
                {
                    // If speed is already above speedMax, for example after the max is lowered,
                    // this branch flips to down and it descends from there.
                    if (speed < speedMax) speed++;
                    else speedMode = 1 - speedMode;
                }
                else
                {
                    if (speed > speedMin) speed--;
                    else speedMode = 1 - speedMode;
                }
                // Simulate Heart Rate
                int hr = int.Parse(configData.devices[1].value);
                if (hrMode == 0)
                {
                    if (hr < hrMax) hr++;
                    else hrMode = 1 - hrMode;
                }
                else
                {
                    if (hr > hrMin) hr--;
                    else hrMode = 1 - hrMode;
                }
                configData.devices[0].value = speed.ToString();
                configData.devices[1].value = hr.ToString();

                // Controls may only be touched on the UI thread, so the update is posted there and
                // the worker does not wait for it.
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    textBoxTSValue.Text = configData.devices[0].value;
                    textBoxHRValue.Text = configData.devices[1].value;
                });
                SaveConfig(false);

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Toggles on the caption like Simulate. While connecting, Simulate is disabled so the two
        /// modes cannot both write the values.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (buttonConnect.Text == "Stop")
            {
                StopConnect();
                buttonConnect.Text = "Connect";
                buttonSimulate.Enabled = true;
                textBoxOutput.AppendText("Disconnected with all sensors.\r\n");
            }
            else
            {
                StartConnect();
                buttonConnect.Text = "Stop";
                buttonSimulate.Enabled = false;
                textBoxOutput.Clear();
                textBoxOutput.AppendText("Connecting all sensors ......\r\n");
            }
        }

        private void StartConnect()
        {
            // Returns early if a connect thread already exists, so at most one watcher runs.
            if (threadConnect != null) return;
            threadConnectRunning = true;
            threadConnect = new Thread(ConnectThreadProc);
            threadConnect.Start();
        }

        private void StopConnect()
        {
            if (threadConnect != null)
            {
                threadConnectRunning = false;
                // Join returns once the loop ends and dw.Stop has been called.
                threadConnect.Join();
                threadConnect = null;
            }
        }

        /// <summary>
        /// Starts a device watcher whose Added events subscribe to the configured characteristics.
        /// It then polls every 250 ms, and when a notification handler has changed either value it
        /// shows the new values and saves the file. The file is written only on change, not on
        /// every notification.
        /// </summary>
        public void ConnectThreadProc()
        {
            string ts_value = "";
            string hr_value = "";

            // Pocessing thread
            sensorsFound = 0;
            // An empty selector with the AssociationEndpoint kind enumerates associated endpoints;
            // DeviceWatcher_Added filters them by name.
            DeviceWatcher dw = DeviceInformation.CreateWatcher("", null, DeviceInformationKind.AssociationEndpoint);
            dw.Added += DeviceWatcher_Added;
            dw.Updated += DeviceWatcher_Updated;
            dw.Removed += DeviceWatcher_Removed;
            dw.EnumerationCompleted += DeviceWatcher_EnumerationCompleted;
            dw.Stopped += DeviceWatcher_Stopped;
            dw.Start();

            // Baseline values, so the first save happens only after a notification changes one of
            // them.
            ts_value = configData.devices[0].value;
            hr_value = configData.devices[1].value;
            while (threadConnectRunning)
            {
                Thread.Sleep(250);
                if (ts_value != configData.devices[0].value || hr_value != configData.devices[1].value)
                {
                    ts_value = configData.devices[0].value;
                    hr_value = configData.devices[1].value;
                    this.BeginInvoke((MethodInvoker)delegate ()
                    {
                        textBoxTSValue.Text = configData.devices[0].value;
                        textBoxHRValue.Text = configData.devices[1].value;
                    });
                    SaveConfig(false);
                }
            }

            dw.Stop();

            bleDeviceCycling = null;
            // The references are dropped after the watcher stops; subscriptions made in
            // DeviceWatcher_Added are not removed here.
            bleDeviceHeartRate = null;
        }

        private void OutputAppend(string v)
        {
            // Once stopping has begun, output is dropped. Invoke blocks the calling thread until
            // the UI thread has appended the text.
            if (!threadConnectRunning) return;
            this.Invoke((MethodInvoker)delegate ()
            {
                textBoxOutput.AppendText(v);
            });
        }

        /// <summary>
        /// Runs for each device the watcher reports. A device whose name exactly matches a
        /// configured dev_name is opened, its services are listed, and notifications are enabled on
        /// each characteristic that matches the configured service and characteristic ids and
        /// supports Notify. The two name checks are separate, so a device whose name matches both
        /// entries is handled as both sensors.
        /// </summary>
        private async void DeviceWatcher_Added(DeviceWatcher sender, DeviceInformation args)
        {
            // bluetooth le device
            string device_name_ts = configData.devices[0].dev_name;
            string device_name_hr = configData.devices[1].dev_name;
            if (args.Name == device_name_ts)
            {
                OutputAppend("Pair with " + args.Name + " ......");
                bleDeviceCycling = await BluetoothLEDevice.FromIdAsync(args.Id);
                // FromIdAsync can yield null. The null-conditional then makes Status null, which
                // is not Success, so the failed branch runs.
                GattDeviceServicesResult resultServices = bleDeviceCycling == null ? null : await bleDeviceCycling.GetGattServicesAsync();
                if (resultServices?.Status == GattCommunicationStatus.Success)
                {
                    OutputAppend(" succeeded!\r\n");
                    var services = resultServices.Services;
                    foreach (var service in services)
                    {
                        // Format "N" gives 32 lowercase hex digits with no hyphens, and characters
                        // 4–7 are taken. For 0000abcd-0000-1000-8000-00805f9b34fb this gives
                        // "abcd", so the configured ids must be four lowercase hex digits to
                        // match.
                        string service_id = service.Uuid.ToString("N").Substring(4, 4);
                        if (service_id == configData.devices[0].service_id)
                        {
                            OutputAppend("Found service " + service_id + " on device " + args.Name + "\r\n");
                            var resultChars = await service.GetCharacteristicsAsync();
                            if (resultChars.Status == GattCommunicationStatus.Success)
                            {
                                var characteristics = resultChars.Characteristics;
                                foreach (var ch in characteristics)
                                {
                                    var properties = ch.CharacteristicProperties;
                                    string ch_id = ch.Uuid.ToString("N").Substring(4, 4);
                                    if (ch_id == configData.devices[0].char_id && properties.HasFlag(GattCharacteristicProperties.Notify))
                                    {
                                        OutputAppend("Notify poroperty " + ch_id + " found in service " + service_id + " on device " + args.Name + "\r\n");
                                        // Writing Notify to the client configuration descriptor
                                        // asks the device to send notifications; the handler is
                                        // attached only if that write succeeds.
                                        GattCommunicationStatus statusNotifyOn = await ch.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);
                                        if (statusNotifyOn == GattCommunicationStatus.Success)
                                        {
                                            OutputAppend("Connected!!!\r\n");
                                            ch.ValueChanged += Characteristic_ValueChangedSpeed;
                                            sensorsFound++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    OutputAppend(" failed!\r\n");
                    bleDeviceCycling = null;
                }
            }
            if (args.Name == device_name_hr)
            {
                OutputAppend("Pair with " + args.Name + " ......");
                bleDeviceHeartRate = await BluetoothLEDevice.FromIdAsync(args.Id);
                // Same sequence as the speed branch, applied to the second configured device.
                GattDeviceServicesResult resultServices = bleDeviceHeartRate == null ? null : await bleDeviceHeartRate.GetGattServicesAsync();
                if (resultServices?.Status == GattCommunicationStatus.Success)
                {
                    OutputAppend(" succeeded!\r\n");
                    var services = resultServices.Services;
                    foreach (var service in services)
                    {
                        string service_id = service.Uuid.ToString("N").Substring(4, 4);
                        if (service_id == configData.devices[1].service_id)
                        {
                            OutputAppend("Found service " + service_id + " on device " + args.Name + "\r\n");
                            var resultChars = await service.GetCharacteristicsAsync();
                            if (resultChars.Status == GattCommunicationStatus.Success)
                            {
                                var characteristics = resultChars.Characteristics;
                                foreach (var ch in characteristics)
                                {
                                    var properties = ch.CharacteristicProperties;
                                    string ch_id = ch.Uuid.ToString("N").Substring(4, 4);
                                    if (ch_id == configData.devices[1].char_id && properties.HasFlag(GattCharacteristicProperties.Notify))
                                    {
                                        OutputAppend("Notify poroperty " + ch_id + " found in service " + service_id + " on device " + args.Name + "\r\n");
                                        GattCommunicationStatus statusNotifyOn = await ch.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);
                                        if (statusNotifyOn == GattCommunicationStatus.Success)
                                        {
                                            OutputAppend("Connected!!!\r\n");
                                            ch.ValueChanged += Characteristic_ValueChangedHeartRate;
                                            sensorsFound++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    OutputAppend(" failed!\r\n");
                    bleDeviceHeartRate = null;
                }
            }
        }

        /// <summary>
        /// Skips two bytes, then reads a little-endian 16-bit value from bytes 2 and 3 and computes
        /// round(sqrt(raw / 50) * 10). Example: low byte 226 and high byte 4 give 4*256+226 = 1250;
        /// 1250/50 = 25, sqrt gives 5, times 10 gives 50. The result is stored as text for
        /// ConnectThreadProc to pick up.
        /// </summary>
        private void Characteristic_ValueChangedSpeed(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            DataReader reader = DataReader.FromBuffer(args.CharacteristicValue);
            reader.ReadByte();
            reader.ReadByte();
            byte wl = reader.ReadByte();
            int wh = reader.ReadByte();
            wh <<= 8;
            wh += wl;
            // Convert.ToInt32 rounds to the nearest integer (ties to even) rather than truncating.
            wh = Convert.ToInt32(Math.Sqrt(wh / 50.0) * 10.0);
            OutputAppend(string.Format("---Notify from Cyclinge {0} km/h\r\n", wh));
            configData.devices[0].value = wh.ToString();
        }

        /// <summary>
        /// Reads a flags byte, then takes the next single byte as the heart rate whatever the flags
        /// hold, so the stored value is 0–255.
        /// </summary>
        private void Characteristic_ValueChangedHeartRate(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            DataReader reader = DataReader.FromBuffer(args.CharacteristicValue);
            byte flags = reader.ReadByte();
            byte heartRate = reader.ReadByte();
            OutputAppend(string.Format("---Notify from Heart Rate {0} - {1}\r\n", flags, heartRate));
            // Only configData is updated here; ConnectThreadProc sees the change on its next poll
            // and saves.
            configData.devices[1].value = heartRate.ToString();
        }

        private void DeviceWatcher_Stopped(DeviceWatcher sender, object args)
        {
            
        }
        
        private void DeviceWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
        {
            
        }

        private void DeviceWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
        {

        }

        private void DeviceWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
        {

        }

        /// <summary>
        /// Non-numeric text leaves the previous bound in place; the simulator reads the new bound
        /// on its next tick. The same holds for the three handlers below.
        /// </summary>
        private void textBoxSpeedMin_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(textBoxSpeedMin.Text, out int value)) speedMin = value;
        }

        private void textBoxSpeedMax_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(textBoxSpeedMax.Text, out int value)) speedMax = value;
        }

        private void textBoxHRMin_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(textBoxHRMin.Text, out int value)) hrMin = value;
        }

        private void textBoxHRMax_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(textBoxHRMax.Text, out int value)) hrMax = value;
        }
    }
}
