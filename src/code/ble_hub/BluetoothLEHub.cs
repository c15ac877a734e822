using System.Collections.Generic;

namespace ble_hub
{
    // The config file: index 0 the trainer's speed, index 1 the heart rate.
    public class BluetoothLEHub
    {
        /// <summary>
        /// Lowercase names match the file's JSON keys, such as "devices" and "dev_name".
        /// </summary>
        public List<BluetoothLEHubDevice> devices { get; set; }
    }

    public class BluetoothLEHubDevice
    {
        public string dev_name { get; set; }
        public string service_id { get; set; }
        public string char_id { get; set; }
        public string value { get; set; }
    }
}
