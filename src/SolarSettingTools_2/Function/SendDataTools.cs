/*
 * Builds fixed command frames for a Bluetooth LE device and sends each one as a GATT
 * characteristic write. Every public method follows the same path: create a JbusMemClass, pick a
 * byte frame for the requested enum case (or get a whole frame from JbusMemClass), pass it through
 * makeRead, then write the result to whichever characteristic GattCallBackClass holds. The class
 * keeps no state of its own. The GATT connection, both characteristics and Machine_Type are static
 * members of GattCallBackClass and must be filled in before any send. Replies are not read here,
 * and each method returns once the write has been handed to Android.
 */
using System;

using Java.IO;
using Java.Util;

using Android.Bluetooth;
using Android.Content;
using Android.Runtime;

using BleConnectScanBarCode;
using BleConnectScanBarCode.Appdomain;
using Android.Content.PM;

namespace SolarSettingTools_2.Function
{
    /// <summary>
    /// Every member is static and nothing is cached between calls, so each method creates a fresh
    /// JbusMemClass and rebuilds its frame every time.
    /// </summary>
    public class SendDataTools
    {
        /// <summary>
        /// Sends a frame whose bytes come entirely from JbusMemClass, so its content is not visible
        /// here.
        /// </summary>
        public static void sendInverterIDCode()
        {
            JbusMemClass JbusClass = new JbusMemClass();
            // The returned array is written as is, without the makeRead step that the enum-driven
            // methods below use.
            byte[] temp = JbusClass.makeInvIDCode();
            // The characteristic in mGattCharacteristic_N_write is preferred, and when it is null
            // the write falls back to mGattCharacteristic. If both are null, or mBluetoothGatt is
            // null, SetValue or WriteCharacteristic throws a NullReferenceException, so a
            // connection must have populated them first. The same branch closes every method in
            // this class.
            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                // WriteCharacteristic only queues the write and returns a bool that is not read
                // here. The outcome arrives later through the connection's BluetoothGattCallback,
                // and Android accepts one outstanding GATT operation at a time, so callers must
                // space their sends.
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }





        }

        /// <summary>
        /// Takes the same path as sendInverterIDCode, with the frame coming from makeInvTypeCode
        /// instead.
        /// </summary>
        public static void sendInverterTypeCode()
        {
            JbusMemClass JbusClass = new JbusMemClass();

            byte[] temp = JbusClass.makeInvTypeCode();
            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }


        }





        /// <summary>
        /// Maps one sendCommand value to a six-byte read frame in which byte 0 is 0xff and byte 1
        /// is 0x03 in every case. Bytes 2–3 and 4–5 behave as big-endian 16-bit start and count
        /// values: the start of each following case steps by exactly the previous count.
        /// </summary>
        public static void sendRequest(SendAndReadThread.sendCommand sendCmd)
        {
            JbusMemClass JbusClass = new JbusMemClass();

            // Starts as a zero-length array, so a command with no matching case leaves temp empty,
            // and that empty array is what gets set on the characteristic and written.
            byte[] temp = new byte[0];
            switch (sendCmd)
            {







                // Measure1 to Measure9 tile one unbroken span. For example, 0xc020 plus 7 gives
                // 0xc027, where Measure2 starts, and plus 6 gives 0xc02d for Measure3. This
                // continues up to Measure9 at 0xc051 with count 5, which ends before 0xc056, for
                // 54 in total. Changing one count without moving the next start leaves a gap or an
                // overlap.
                case SendAndReadThread.sendCommand.Measure1:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x20, 0x00, 0x07 });

                    break;
                case SendAndReadThread.sendCommand.Measure2:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x27, 0x00, 0x06 });
                    break;

                case SendAndReadThread.sendCommand.Measure3:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x2d, 0x00, 0x07 });
                    break;

                case SendAndReadThread.sendCommand.Measure4:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x34, 0x00, 0x05 });
                    break;

                case SendAndReadThread.sendCommand.Measure5:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x39, 0x00, 0x06 });
                    break;

                case SendAndReadThread.sendCommand.Measure6:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x3f, 0x00, 0x05 });

                    break;
                case SendAndReadThread.sendCommand.Measure7:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x44, 0x00, 0x07 });
                    break;

                case SendAndReadThread.sendCommand.Measure8:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x4b, 0x00, 0x06 });
                    break;

                case SendAndReadThread.sendCommand.Measure9:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x51, 0x00, 0x05 });

                    break;

                // BasicRun///

                case SendAndReadThread.sendCommand.RetryTime:
                    // Has the same start and count as sendBasicRequest Request10 and
                    // sendCountryRequest Request5, so all three produce identical frames.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x85, 0x00, 0x01 });
                    break;

                // Alarm///
                case SendAndReadThread.sendCommand.Alarm:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x00, 0x00, 0x03 });
                    break;


                // Error///
                case SendAndReadThread.sendCommand.Error:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x10, 0x00, 0x04 });
                    break;

                // ID///
                case SendAndReadThread.sendCommand.ID:
                    // Identical to sendBasicRequest Request1 and sendCountryRequest Request6.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x80, 0x00, 0x02 });
                    break;


            }


            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }
        }

        /// <summary>
        /// Builds six-byte frames whose second byte is 0x64 rather than 0x03 and which carry no
        /// data bytes after the header, even though the cases are named Write. They still go
        /// through makeRead like the read frames.
        /// </summary>
        public static void sendMenuRequest(SendAndReadThread.sendMenuWriteCmd sendCmd)
        {
            JbusMemClass JbusClass = new JbusMemClass();

            // An unmatched sendMenuWriteCmd leaves this zero-length array in place, and it is
            // written as is.
            byte[] temp = new byte[0];
            switch (sendCmd)
            {





                case SendAndReadThread.sendMenuWriteCmd.Write1:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x64, 0xdf, 0x02, 0x85, 0x6A });

                    break;
                case SendAndReadThread.sendMenuWriteCmd.Write2:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x64, 0xdf, 0x0a, 0x15, 0x23 });
                    break;





            }


            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }
        }


        /// <summary>
        /// Builds read frames for the sendBasicReadCmd cases in the same way as sendRequest. Some
        /// spans join end to end: Request2 at 0xc0b2 with count 5 ends where Request4 starts at
        /// 0xc0b7, and Request4 with count 5 ends where Request3 starts at 0xc0bc.
        /// </summary>
        public static void sendBasicRequest(SendAndReadThread.sendBasicReadCmd sendCmd)
        {
            JbusMemClass JbusClass = new JbusMemClass();

            byte[] temp = new byte[0];
            switch (sendCmd)
            {





                // Same frame as the ID case in sendRequest.
                case SendAndReadThread.sendBasicReadCmd.Request1:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x80, 0x00, 0x02 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request2:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xb2, 0x00, 0x05 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request3:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xbc, 0x00, 0x04 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request4:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xb7, 0x00, 0x05 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request5:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xCC, 0x00, 0x04 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request6:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xd0, 0x00, 0x05 });

                    break;
                case SendAndReadThread.sendBasicReadCmd.Request7:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x89, 0x00, 0x06 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request8:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x98, 0x00, 0x01 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request9:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x92, 0x00, 0x04 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request10:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x85, 0x00, 0x01 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request11:

                    // Unlike the other cases here, the high start byte is 0xa8 rather than 0xc0,
                    // giving start 0xa806 with count 4.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xA8, 0x06, 0x00, 0x04 });

                    break;
                case SendAndReadThread.sendBasicReadCmd.Request12:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xc8, 0x00, 0x05 });
                    break;

                case SendAndReadThread.sendBasicReadCmd.Request13:
                    // 0x3 is the same value as the 0x03 used elsewhere, so this frame has the
                    // usual layout.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x3 , 0xc0, 0x9f,0x00,0x01 });
                    break;



            }


            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }
        }

        /// <summary>
        /// Builds read frames for the sendCountryReadCmd cases. Request2 (0xc088, count 7) covers
        /// the span that sendCountryWrite Write2 and Write3 fill. Request3 plus Request4 (0xc08f
        /// with count 3, then 0xc092 with count 4) cover 0xc08f through 0xc095, the span that
        /// Write5 and Write6 fill.
        /// </summary>
        public static void sendCountryRequest(SendAndReadThread.sendCountryReadCmd sendCmd)
        {
            JbusMemClass JbusClass = new JbusMemClass();


            byte[] temp = new byte[0];
            switch (sendCmd)
            {





                case SendAndReadThread.sendCountryReadCmd.Request1:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x81, 0x00, 0x01 });
                    break;

                case SendAndReadThread.sendCountryReadCmd.Request2:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x88,0x00,0x07 });
                    break;

                case SendAndReadThread.sendCountryReadCmd.Request3:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x8f, 0x00, 0x03 });
                    break;

                case SendAndReadThread.sendCountryReadCmd.Request4:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x92, 0x00, 0x04 });
                    break;

                case SendAndReadThread.sendCountryReadCmd.Request5:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x85, 0x00, 0x01 });
                    break;

                case SendAndReadThread.sendCountryReadCmd.Request6:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x80, 0x00, 0x02 });
                    break;
                case SendAndReadThread.sendCountryReadCmd.Request7:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x9F, 0x00, 0x01 });
                    break;

                case SendAndReadThread.sendCountryReadCmd.Request8:
                    // Reads two from 0xc098, where sendBasicRequest Request8 and sendAdvRequest
                    // Request10 read one.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x98, 0x00, 0x02 });
                    break;





            }


            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }
        }



        /// <summary>
        /// Builds write frames in which byte 1 is 0x10 in every case. After the six header bytes
        /// comes a length byte equal to twice byte 5, then that many bytes copied from value in
        /// order. For example, Write2 has count 0x04, so the length byte is 0x08 and value[0] to
        /// value[7] follow, making a 15-byte frame before makeRead. value must hold at least as
        /// many bytes as the chosen case copies, or an IndexOutOfRangeException is thrown before
        /// anything is sent; a null value throws when indexed.
        /// </summary>
        public static void sendCountryWrite(SendAndReadThread.sendCountryWriteCmd sendCmd, byte[] value)
        {
            JbusMemClass JbusClass = new JbusMemClass();


            byte[] temp = new byte[0];
            switch (sendCmd)
            {





                case SendAndReadThread.sendCountryWriteCmd.Write1:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x81, 0x00, 0x01,0x02,value[0],value[1] });
                    // Logs the two bytes being written to the console; nothing else reads this
                    // output.
                    System.Console.WriteLine("寫入 國別"+value[0].ToString()+"  "+value[1].ToString());
                    break;
                  

                case SendAndReadThread.sendCountryWriteCmd.Write2:

                    // Write2 covers 0xc088 to 0xc08b, and Write3 starts at 0xc08c because 0x88
                    // plus 4 is 0x8c. Together they fill the seven-step span that
                    // sendCountryRequest Request2 reads, splitting eight plus six value bytes
                    // across two sends.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x88, 0x00, 0x04, 0x08, value[0], value[1], value[2], value[3], value[4] , value[5], value[6], value[7] });
                    break;

                case SendAndReadThread.sendCountryWriteCmd.Write3:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x8c, 0x00, 0x03, 0x06, value[0], value[1], value[2], value[3], value[4], value[5] });
                    break;

                case SendAndReadThread.sendCountryWriteCmd.Write4:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x85, 0x00, 0x01, 0x02, value[0], value[1] });
                    break;

                case SendAndReadThread.sendCountryWriteCmd.Write5:
                    // Write5 (0xc08f, count 4) ends at 0xc092, and Write6 begins at 0xc093, so the
                    // two cover 0xc08f through 0xc095.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x8f, 0x00, 0x04, 0x08, value[0], value[1], value[2], value[3], value[4], value[5], value[6], value[7] });
                    break;

                case SendAndReadThread.sendCountryWriteCmd.Write6:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x93, 0x00, 0x03, 0x06, value[0], value[1], value[2], value[3], value[4], value[5] });

                    break;
                case SendAndReadThread.sendCountryWriteCmd.Write7:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x80, 0x00, 0x01, 0x02, value[0], value[1] });
                    break;

                case SendAndReadThread.sendCountryWriteCmd.Write8:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x9f, 0x00, 0x01, 0x02 , value[0], value[1] });
                    break;

                case SendAndReadThread.sendCountryWriteCmd.Write9:
                    // Writes one at 0xc098 with two value bytes, while sendAdvWrite Write7 writes
                    // two there with four bytes.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x98, 0x00, 0x01,0x02, value[0] , value[1] });
                    break;





            }


            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }
        }

        /// <summary>
        /// Builds read frames for the sendAdvReadCmd cases. Request5 is the only case whose frame
        /// depends on GattCallBackClass.Machine_Type, so that value must already be set when it is
        /// sent.
        /// </summary>
        public static void sendAdvRequest(SendAndReadThread.sendAdvReadCmd sendCmd)
        {
            JbusMemClass JbusClass = new JbusMemClass();


            byte[] temp = new byte[0];
            switch (sendCmd)
            {


                case SendAndReadThread.sendAdvReadCmd.Request1:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x81, 0x00, 0x01 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request2:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x99, 0x00, 0x02 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request3:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xb1, 0x00, 0x01 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request4:
                    // Start 0xcf01 with count 3. The related sendAdvWrite Write4 uses 0x64 as byte
                    // 1 and sends count 2 from the same start.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xcf, 0x1, 0x00, 0x03 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request5:

                    // _7k200 reads one from 0xc09d and _55k reads two. Any other Machine_Type
                    // matches neither branch, so temp stays the zero-length array and that is what
                    // gets written.
                    if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                    {
                        temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x9d, 0x00, 0x01 });
                    }
                    else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                    {
                        temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x9d, 0x00, 0x02 });
                    }
                  
                    break;

                case SendAndReadThread.sendAdvReadCmd.Request6:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xb2, 0x00, 0x05 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request7:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xb7, 0x00, 0x06 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request8:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xcc, 0x00, 0x04 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request9:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0xd0, 0x00, 0x05 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request10:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x98, 0x00, 0x01 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request11:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x86, 0x00, 0x02 });
                    break;
                case SendAndReadThread.sendAdvReadCmd.Request12:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x03, 0xc0, 0x9f, 0x00, 0x01 });
                    break;





            }


            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }
        }

        /// <summary>
        /// Builds write frames for the sendAdvWriteCmd cases, laid out as in sendCountryWrite: byte
        /// 1 is 0x10 except in Write4, the length byte is twice the count, and value supplies
        /// exactly that many bytes. For example, Write2 has count 0x05 and length 0x0a and copies
        /// value[0] to value[9], so value needs at least 10 bytes.
        /// </summary>
        public static void sendAdvWrite(SendAndReadThread.sendAdvWriteCmd sendCmd, byte[] value)
        {
            JbusMemClass JbusClass = new JbusMemClass();


            byte[] temp = new byte[0];
            switch (sendCmd)
            {





                case SendAndReadThread.sendAdvWriteCmd.Write1:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x81, 0x00, 0x01, 0x02, value[0], value[1] });
                    break;

                case SendAndReadThread.sendAdvWriteCmd.Write2:

                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0xb2, 0x00, 0x05, 0x0a, value[0], value[1], value[2], value[3], value[4], value[5], value[6], value[7],value[8],value[9] });
                    break;

                case SendAndReadThread.sendAdvWriteCmd.Write3:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0xb1, 0x00, 0x01, 0x02, value[0], value[1] });
                    break;

                case SendAndReadThread.sendAdvWriteCmd.Write4:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x64, 0xcf, 0x1, 0x00, 0x02,0x04, value[0], value[1], value[2], value[3] });
                    break;

                case SendAndReadThread.sendAdvWriteCmd.Write5:
                    // Follows Machine_Type like sendAdvRequest Request5: _7k200 sends count 1 with
                    // value[0..1], and _55k sends count 2 with value[0..3]. Any other type leaves
                    // temp empty.
                    if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                    {
                        temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x9d, 0x00, 0x01, 0x02, value[0], value[1] });
                    }
                    else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                    {
                        // value[2] and value[3] are used only under _55k, so value needs four
                        // bytes here but only two under _7k200.
                        temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x9d, 0x00, 0x02, 0x04, value[0], value[1], value[2], value[3] });
                        System.Console.WriteLine(" " + value[2].ToString() +"---between---"+value[3].ToString());
                    }

                  
                    break;

                case SendAndReadThread.sendAdvWriteCmd.Write6:

                    // The ten bytes value[0] to value[9] fill count 5 at 0xc0b7, and all ten are
                    // also logged. sendAdvRequest Request7 reads six from this same start, one
                    // more than is written.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0xb7, 0x00, 0x05, 0x0a, value[0],value[1],value[2],value[3],value[4],value[5],value[6],value[7],value[8],value[9]  });

                    System.Console.WriteLine(" ---Company---"+value[0].ToString()+"  "+value[1].ToString()+"  "+value[2].ToString()+"  "+value[3].ToString()+"  "+value[4].ToString()+"  "+value[5].ToString()+"  "+value[6].ToString()+"  "+value[7].ToString()+"  "+value[8].ToString()+"  "+value[9].ToString()+"  ");
                    

                    break;
                case SendAndReadThread.sendAdvWriteCmd.Write7:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x98, 0x00, 0x02, 0x04, value[0], value[1], value[2], value[3]});
                    break;

                case SendAndReadThread.sendAdvWriteCmd.Write8:
                    // Write8 covers 0xc0cc to 0xc0cf from value[0..7], and 0xcc plus 4 is 0xd0,
                    // where Write9 starts.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0xcc, 0x00, 0x04, 0x08, value[0], value[1], value[2], value[3], value[4], value[5], value[6], value[7] });
                    break;

                case SendAndReadThread.sendAdvWriteCmd.Write9:

                    // Copies value[8] through value[17] rather than starting at value[0], so value
                    // must hold at least 18 bytes. One 18-byte array can therefore feed Write8
                    // with bytes 0–7 and Write9 with bytes 8–17, covering 0xc0cc through 0xc0d4
                    // without a gap.
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0xd0, 0x00, 0x05, 0x0a, value[8], value[9], value[10], value[11], value[12], value[13], value[14], value[15], value[16], value[17] });

                    break;
                case SendAndReadThread.sendAdvWriteCmd.Write10:
                    temp = JbusClass.makeRead(new byte[] { 0xff, 0x10, 0xc0, 0x86, 0x00, 0x01, 0x02, value[0], value[1] });
                    break;





            }


            // Makes the same characteristic choice as the other methods: the N_write
            // characteristic when present, otherwise the default one.
            if (GattCallBackClass.mGattCharacteristic_N_write != null)
            {
                GattCallBackClass.mGattCharacteristic_N_write.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic_N_write);
            }
            else
            {
                GattCallBackClass.mGattCharacteristic.SetValue(temp);
                GattCallBackClass.mBluetoothGatt.WriteCharacteristic(GattCallBackClass.mGattCharacteristic);
            }
        }

    }
}
