/*
 * Holds two named enum values backed by long, inside an otherwise empty class.
 */
namespace bluetoothTest.Model
{
    public class BLE_UUID
    {
        public BLE_UUID()
        {
        }
        public enum uuid :long
        {
            NORDIC = 7944349750023943059,
            
            MicroChip = 5283658339333262053
        }
    }
}
