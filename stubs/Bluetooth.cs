// Stand-in for the Windows Bluetooth LE API and the sensors, used where Windows is not.
// A device has the one service and characteristic of its line in the BLE_DEVICES file,
// and sends that line's notifications, one every half second, once Notify is written.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth
{
    public class BluetoothLEDevice
    {
        internal static readonly ConcurrentDictionary<string, BluetoothLEDevice> Found = new ConcurrentDictionary<string, BluetoothLEDevice>();

        private readonly GattDeviceService service;

        // fields: name service characteristic properties notification...
        internal BluetoothLEDevice(string[] fields, CancellationToken stop)
        {
            var properties = (GattCharacteristicProperties)Enum.Parse(typeof(GattCharacteristicProperties), fields[3]);
            var notifications = fields.Skip(4).Select(hex => Enumerable.Range(0, hex.Length / 2)
                .Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray()).ToArray();
            service = new GattDeviceService(Uuid(fields[1]),
                new GattCharacteristic(Uuid(fields[2]), properties, notifications, stop));
        }

        // A 16-bit UUID in the Bluetooth base UUID.
        private static Guid Uuid(string id)
        {
            return new Guid("0000" + id + "-0000-1000-8000-00805f9b34fb");
        }

        public static Task<BluetoothLEDevice> FromIdAsync(string deviceId)
        {
            Found.TryGetValue(deviceId, out BluetoothLEDevice device);
            return Task.FromResult(device);
        }

        /// <summary>
        /// Always Success with the line's single service in this stub; the Windows call can also
        /// report statuses such as Unreachable.
        /// </summary>
        public Task<GattDeviceServicesResult> GetGattServicesAsync()
        {
            return Task.FromResult(new GattDeviceServicesResult(GattCommunicationStatus.Success, new[] { service }));
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus { Success }

    [Flags]
    public enum GattCharacteristicProperties { Read = 2, Notify = 16 }

    public enum GattClientCharacteristicConfigurationDescriptorValue { Notify = 1 }

    public class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(GattCommunicationStatus status, IReadOnlyList<GattDeviceService> services)
        {
            Status = status;
            Services = services;
        }

        public GattCommunicationStatus Status { get; }
        public IReadOnlyList<GattDeviceService> Services { get; }
    }

    public class GattCharacteristicsResult
    {
        internal GattCharacteristicsResult(IReadOnlyList<GattCharacteristic> characteristics)
        {
            Characteristics = characteristics;
        }

        public GattCommunicationStatus Status { get; } = GattCommunicationStatus.Success;
        public IReadOnlyList<GattCharacteristic> Characteristics { get; }
    }

    public class GattDeviceService
    {
        private readonly GattCharacteristic characteristic;

        internal GattDeviceService(Guid uuid, GattCharacteristic characteristic)
        {
            Uuid = uuid;
            this.characteristic = characteristic;
        }

        public Guid Uuid { get; }

        public Task<GattCharacteristicsResult> GetCharacteristicsAsync()
        {
            return Task.FromResult(new GattCharacteristicsResult(new[] { characteristic }));
        }
    }

    public class GattCharacteristic
    {
        private readonly byte[][] notifications;
        private readonly CancellationToken stop;

        internal GattCharacteristic(Guid uuid, GattCharacteristicProperties properties, byte[][] notifications, CancellationToken stop)
        {
            Uuid = uuid;
            CharacteristicProperties = properties;
            this.notifications = notifications;
            this.stop = stop;
        }

        public Guid Uuid { get; }
        public GattCharacteristicProperties CharacteristicProperties { get; }
        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// The descriptor value is ignored here: any write starts the line's notifications, half a
        /// second apart, and reports Success, whereas on Windows the written value decides whether
        /// notifications are sent.
        /// </summary>
        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue descriptorValue)
        {
            new Thread(() =>
            {
                foreach (byte[] bytes in notifications)
                {
                    if (stop.WaitHandle.WaitOne(500)) return;
                    ValueChanged?.Invoke(this, new GattValueChangedEventArgs(new Windows.Storage.Streams.Buffer(bytes)));
                }
            }) { IsBackground = true }.Start();
            return Task.FromResult(GattCommunicationStatus.Success);
        }
    }

    public class GattValueChangedEventArgs
    {
        internal GattValueChangedEventArgs(IBuffer value)
        {
            CharacteristicValue = value;
        }

        public IBuffer CharacteristicValue { get; }
    }
}
