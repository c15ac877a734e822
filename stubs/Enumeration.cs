// Stand-in for the Windows Bluetooth LE API and the sensors, used where Windows is not.
// The devices come from the file named by BLE_DEVICES, one a line:
// name service characteristic properties notification...
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Windows.Devices.Bluetooth;
using Windows.Foundation;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Devices.Enumeration
{
    public enum DeviceInformationKind { AssociationEndpoint }

    public class DeviceInformation
    {
        public string Id { get; internal set; }
        public string Name { get; internal set; }

        /// <summary>
        /// The filter, properties and kind are ignored in this stub, which reports every line of
        /// the BLE_DEVICES file.
        /// </summary>
        public static DeviceWatcher CreateWatcher(string aqsFilter, IEnumerable<string> additionalProperties, DeviceInformationKind kind)
        {
            return new DeviceWatcher();
        }
    }

    public class DeviceInformationUpdate
    {
    }

    public class DeviceWatcher
    {
        private readonly CancellationTokenSource stop = new CancellationTokenSource();

        public event TypedEventHandler<DeviceWatcher, DeviceInformation> Added;
        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Updated;
        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Removed;
        public event TypedEventHandler<DeviceWatcher, object> EnumerationCompleted;
        public event TypedEventHandler<DeviceWatcher, object> Stopped;

        public void Start()
        {
            string path = Environment.GetEnvironmentVariable("BLE_DEVICES");
            string[] lines = path == null ? new string[0] : File.ReadAllLines(path);
            new Thread(() =>
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] fields = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length == 0 || fields[0].StartsWith("#")) continue;
                    var info = new DeviceInformation { Id = path + "#" + (i + 1), Name = fields[0] };
                    if (fields.Length >= 4) BluetoothLEDevice.Found[info.Id] = new BluetoothLEDevice(fields, stop.Token);
                    Added?.Invoke(this, info);
                }
                EnumerationCompleted?.Invoke(this, null);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stop here also ends the notifications of every device this watcher made; the Windows
        /// watcher's Stop does not touch them.
        /// </summary>
        public void Stop()
        {
            stop.Cancel();
            Stopped?.Invoke(this, null);
        }
    }
}
