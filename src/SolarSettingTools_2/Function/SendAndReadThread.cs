/*
 * Runs a polling exchange with the connected device in two halves. sendBleData loops forever: it
 * waits briefly, then sends at most one request for whichever screen flag is set first.
 * readBleData checks each incoming frame, passes it to that area's parser, and moves that area's
 * step cursor forward. The two halves share state only through the static step cursors, the READ
 * handshake and the screen flags. The sender never advances a step itself, so a step is resent on
 * every pass until readBleData accepts a reply for it. Both methods test the flags in the same
 * priority order, which routes each reply back to the section that sent the request.
 */
using Android.Widget;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2;
using PVSettingSoft7k2.Model;
using System;
using System.Threading;


namespace SolarSettingTools_2.Function
{
    /// <summary>
    /// Every member is static, so all callers share one set of step cursors and one READ handshake.
    /// </summary>
    public class SendAndReadThread
    {
        public static int INIT_SEND = 0;
        /// <summary>
        /// Handshake between the two halves. readBleData sets it after handling any frame, whether
        /// or not the frame was accepted. The wait loop in sendBleData clears it when it sees it,
        /// which ends that wait early.
        /// </summary>
        public static bool READ = false;
        public static Thread sendThread;
        /// <summary>
        /// Becomes true only when the last acknowledgment of the country write sequence is
        /// accepted. Nothing in this class sets it back to false.
        /// </summary>
        public static bool countryWriteFlag = false;
        /// <summary>
        /// Step cursor from 0 to 10 for the measurement cycle, used for both machine types.
        /// sendBleData maps it to Measure1 through Measure9, then RetryTime, then ID. Only
        /// readBleData advances it, and it wraps from 10 back to 0.
        /// </summary>
        public static int measureReqCount = 0;

        public static sendMenuWriteCmd menuWriteCmd = sendMenuWriteCmd.Write1;
        /// <summary>
        /// Current step of the basic read. readBleData moves it on by one for each accepted reply
        /// and resets it to Request1 after Request13. Nothing in this class resets it if
        /// bBasicReadFlag is cleared partway, so a later read starts again from the stored step.
        /// </summary>
        public static sendBasicReadCmd basicReadCmd = sendBasicReadCmd.Request1;
        /// <summary>
        /// Current step of the country read. It advances in enum order and returns to Request1 when
        /// Request8 is accepted.
        /// </summary>
        public static sendCountryReadCmd countryReadCmd = sendCountryReadCmd.Request1;
        /// <summary>
        /// Current step of the country write. It does not advance in enum order (readBleData fixes
        /// the chain), and it returns to Write1 once Write7 is acknowledged.
        /// </summary>
        public static sendCountryWriteCmd counteyWriteCmd = sendCountryWriteCmd.Write1;

        /// <summary>
        /// Current step of the advanced read. It resets to Request1 after Request12 is accepted.
        /// </summary>
        public static sendAdvReadCmd advReadCmd = sendAdvReadCmd.Request1;
        /// <summary>
        /// Current step of the advanced write. It runs Write1 to Write7, then Write10, Write8 and
        /// Write9, and Write9's acknowledgment returns it to Write1.
        /// </summary>
        public static sendAdvWriteCmd advWriteCmd = sendAdvWriteCmd.Write1;

        public static OutputLogFile olf = new OutputLogFile();


        /// <summary>
        /// Write1 is sent while MenuActivity._AdvAutoOffsetFlag is set, and Write2 while
        /// _QuickReconnFlag is set. Neither has a step cursor: each is a single request repeated
        /// until its acknowledgment arrives.
        /// </summary>
        public enum sendMenuWriteCmd
        {
            Write1,
            Write2
        };
        /// <summary>
        /// Thirteen steps taken in enum order. Each step has its own expected third byte in
        /// readBleData.
        /// </summary>
        public enum sendBasicReadCmd
        {
            Request1,
            Request2,
            Request3,
            Request4,
            Request5,
            Request6,
            Request7,
            Request8,
            Request9,
            Request10,
            Request11,
            Request12,
            Request13
        };
        /// <summary>
        /// Measure1 to ID are chosen by measureReqCount 0 to 10 in declaration order. Alarm and
        /// Error are sent on every pass while the matching AlarmErrorActivity flag is set.
        /// </summary>
        public enum sendCommand
        {
            Measure1,
            Measure2,
            Measure3,
            Measure4,
            Measure5,
            Measure6,
            Measure7,
            Measure8,
            Measure9,
            RetryTime,
            ID,
            Alarm,
            Error
        };
        //Country code and voltage frequency code
        public enum sendCountryReadCmd
        {
            Request1,
            Request2,
            Request3,
            Request4,
            Request5,
            Request6,
            Request7,
            Request8
        };
        /// <summary>
        /// Sent in the order Write1 to Write6, then Write8, Write9 and Write7, with Write7 closing
        /// the sequence. Adding a step means changing both the payload switch in sendBleData and
        /// the acknowledgment chain in readBleData.
        /// </summary>
        public enum sendCountryWriteCmd
        {
            Write1,
            Write2,
            Write3,
            Write4,
            Write5,
            Write6,
            Write7,
            Write8,
            Write9
        };

        /// <summary>
        /// Twelve steps in enum order. Only Request5 expects a reply size that depends on the
        /// machine type.
        /// </summary>
        public enum sendAdvReadCmd
        {
            Request1,
            Request2,
            Request3,
            Request4,
            Request5,
            Request6,
            Request7,
            Request8,
            Request9,
            Request10,
            Request11,
            Request12
        };
        /// <summary>
        /// The send order is not the numeric order: Write7 is followed by Write10, then Write8,
        /// then Write9, and Write9 ends the sequence.
        /// </summary>
        public enum sendAdvWriteCmd
        {
            Write1,
            Write2,
            Write3,
            Write4,
            Write5,
            Write6,
            Write7,
            Write8,
            Write9,
            Write10
        };

        /// <summary>
        /// Never returns. Each pass waits, then sends at most one request, chosen by the first set
        /// flag in a fixed priority order. It only reads the step cursors, so an unanswered step
        /// goes out again on the next pass. For example, with basicReadCmd at Request3 and no
        /// matching reply, Request3 is resent about every 300 ms.
        /// </summary>
        public static void sendBleData()
        {
            

            while (true)
            {
                // Waits in up to three 100 ms slices, about 300 ms in all. It leaves after the
                // first slice in which READ is true and clears READ, so a fresh reply is needed to
                // shorten the next wait. The check comes after the sleep, so even an already-set
                // READ costs one 100 ms slice.
                for (int i = 0; i < 3; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    if (READ == true)
                    {
                        READ = false;
                        break;
                    }
                }



                // Only the first set flag is served on a pass. While the basic read runs, every
                // later area waits. readBleData checks the same flags in the same order, through
                // to the error read.
                if (BasicActivity.bBasicReadFlag == true)
                {
                    // Each case forwards the current step unchanged to
                    // SendDataTools.sendBasicRequest. The step itself is changed only by
                    // readBleData.
                    switch (basicReadCmd)
                    {
                        case sendBasicReadCmd.Request1: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request1); break;
                        case sendBasicReadCmd.Request2: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request2); break;
                        case sendBasicReadCmd.Request3: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request3); break;
                        case sendBasicReadCmd.Request4: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request4); break;
                        case sendBasicReadCmd.Request5: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request5); break;
                        case sendBasicReadCmd.Request6: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request6); break;
                        case sendBasicReadCmd.Request7: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request7); break;
                        case sendBasicReadCmd.Request8: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request8); break;
                        case sendBasicReadCmd.Request9: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request9); break;
                        case sendBasicReadCmd.Request10: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request10); break;
                        case sendBasicReadCmd.Request11: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request11); break;
                        case sendBasicReadCmd.Request12: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request12); break;
                        case sendBasicReadCmd.Request13: SendDataTools.sendBasicRequest(sendBasicReadCmd.Request13); break;
                    }
                }
                else if (MenuActivity._AdvAutoOffsetFlag == true)
                {
                    // Repeated on every pass until readBleData sees the exact acknowledgment and
                    // clears _AdvAutoOffsetFlag.
                    SendDataTools.sendMenuRequest(sendMenuWriteCmd.Write1);
                }
                else if (MenuActivity._QuickReconnFlag == true)
                {
                    // Repeated the same way until the quick reconnect acknowledgment clears
                    // _QuickReconnFlag.
                    SendDataTools.sendMenuRequest(sendMenuWriteCmd.Write2);
                }
                else if (CountryActivity._CountryReadFlag == true)
                {
                    // Like the basic read, the current step is passed through as is, and
                    // readBleData decides when it moves on.
                    switch (countryReadCmd)
                    {
                        case sendCountryReadCmd.Request1: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request1); break;
                        case sendCountryReadCmd.Request2: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request2); break;
                        case sendCountryReadCmd.Request3: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request3); break;
                        case sendCountryReadCmd.Request4: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request4); break;
                        case sendCountryReadCmd.Request5: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request5); break;
                        case sendCountryReadCmd.Request6: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request6); break;
                        case sendCountryReadCmd.Request7: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request7); break;
                        case sendCountryReadCmd.Request8: SendDataTools.sendCountryRequest(sendCountryReadCmd.Request8); break;
                    }
                }
                else if (CountryActivity._CountryWriteFlag == true)
                {

                    // Each pass builds the payload for the current step from the first entry of
                    // CountryActivity._CountryData, so a retried step sends the values as they
                    // stand at that moment. Each value takes two bytes, and the byte order in each
                    // array is the order sent. readBleData expects data[5] to match the payload
                    // size.
                    switch (counteyWriteCmd) {
                        case sendCountryWriteCmd.Write1:
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write1, CountryActivity._CountryData[0]._CountryCountryCode);
                            System.Console.WriteLine("sendCountryWriteCmd.Write1");
                            break;
                        case sendCountryWriteCmd.Write2:
                            // Eight bytes holding four two-byte values. The L2 over-voltage comes
                            // before L1, while the under-voltage values run L1 then L2. This
                            // asymmetric order is the wire order, so it must not be rearranged.
                            byte[] tmpData2 = new byte[8]{    CountryActivity._CountryData[0]._CountryWriteOverVoltL2[0],
                                                              CountryActivity._CountryData[0]._CountryWriteOverVoltL2[1],
                                                              CountryActivity._CountryData[0]._CountryWriteOverVoltL1[0],
                                                              CountryActivity._CountryData[0]._CountryWriteOverVoltL1[1],
                                                              CountryActivity._CountryData[0]._CountryWriteUnderVoltL1[0],
                                                              CountryActivity._CountryData[0]._CountryWriteUnderVoltL1[1],
                                                              CountryActivity._CountryData[0]._CountryWriteUnderVoltL2[0],
                                                              CountryActivity._CountryData[0]._CountryWriteUnderVoltL2[1]};
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write2, tmpData2);
                            System.Console.WriteLine("sendCountryWriteCmd.Write2");
                            break;
                        case sendCountryWriteCmd.Write3:
                            // Six bytes holding three DT values. The fourth DT value,
                            // UnderVoltL2DT, is not here: it opens the Write5 payload instead.
                            byte[] tmpData3 = new byte[6]{ CountryActivity._CountryData[0]._CountryWriteOverVoltL2DT[0],
                                                           CountryActivity._CountryData[0]._CountryWriteOverVoltL2DT[1],
                                                           CountryActivity._CountryData[0]._CountryWriteOverVoltL1DT[0],
                                                           CountryActivity._CountryData[0]._CountryWriteOverVoltL1DT[1],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderVoltL1DT[0],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderVoltL1DT[1] };
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write3, tmpData3);
                            System.Console.WriteLine("sendCountryWriteCmd.Write3");
                            break;
                        case sendCountryWriteCmd.Write4:
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write4, CountryActivity._CountryData[0]._CountryWriteRetryTime);
                            System.Console.WriteLine("sendCountryWriteCmd.Write4");
                            break;
                        case sendCountryWriteCmd.Write5:
                            // Eight bytes: UnderVoltL2DT carried over from the voltage group, then
                            // OverFreq50Hz, UnderFreq50Hz and OverFreq60Hz.
                            byte[] tmpData5 = new byte[8]{ CountryActivity._CountryData[0]._CountryWriteUnderVoltL2DT[0],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderVoltL2DT[1],
                                                           CountryActivity._CountryData[0]._CountryWriteOverFreq50Hz[0],
                                                           CountryActivity._CountryData[0]._CountryWriteOverFreq50Hz[1],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderFreq50Hz[0],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderFreq50Hz[1],
                                                           CountryActivity._CountryData[0]._CountryWriteOverFreq60Hz[0],
                                                           CountryActivity._CountryData[0]._CountryWriteOverFreq60Hz[1]};
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write5, tmpData5);
                            System.Console.WriteLine("sendCountryWriteCmd.Write5");
                            break;
                        case sendCountryWriteCmd.Write6:
                            // Six bytes that finish the frequency group: UnderFreq60Hz followed by
                            // the two frequency DT values.
                            byte[] tmpData6 = new byte[6]{ CountryActivity._CountryData[0]._CountryWriteUnderFreq60Hz[0],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderFreq60Hz[1],
                                                           CountryActivity._CountryData[0]._CountryWriteOverFreqDT[0],
                                                           CountryActivity._CountryData[0]._CountryWriteOverFreqDT[1],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderFreqDT[0],
                                                           CountryActivity._CountryData[0]._CountryWriteUnderFreqDT[1] };
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write6, tmpData6);
                            System.Console.WriteLine("sendCountryWriteCmd.Write6");
                            break;
                        case sendCountryWriteCmd.Write7:
                            // Sent last, after Write8 and Write9, even though it is numbered
                            // before them. Its acknowledgment is the one that ends the country
                            // write.
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write7, CountryActivity._CountryData[0]._CountryWriteID);
                            System.Console.WriteLine("sendCountryWriteCmd.Write7");
                            break;
                        case sendCountryWriteCmd.Write8:
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write8, CountryActivity._CountryData[0]._CountryWriteC09F);
                            System.Console.WriteLine("sendCountryWriteCmd.Write8");
                            break;
                        case sendCountryWriteCmd.Write9:
                            SendDataTools.sendCountryWrite(sendCountryWriteCmd.Write9, CountryActivity._CountryData[0]._CountryWriteVpset);
                            System.Console.WriteLine("sendCountryWriteCmd.Write9");
                            break;
                    }
                }
                else if (AdvancedActivity._AdvReadFlag == true)
                {

                    // Each case forwards the current advanced read step. Request5's reply is
                    // checked against the machine type in readBleData.
                    switch (advReadCmd)
                    {
                        case sendAdvReadCmd.Request1: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request1); break;
                        case sendAdvReadCmd.Request2: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request2); break;
                        case sendAdvReadCmd.Request3: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request3); break;
                        case sendAdvReadCmd.Request4: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request4); break;
                        case sendAdvReadCmd.Request5: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request5); break;
                        case sendAdvReadCmd.Request6: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request6); break;
                        case sendAdvReadCmd.Request7: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request7); break;
                        case sendAdvReadCmd.Request8: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request8); break;
                        case sendAdvReadCmd.Request9: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request9); break;
                        case sendAdvReadCmd.Request10: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request10); break;
                        case sendAdvReadCmd.Request11: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request11); break;
                        case sendAdvReadCmd.Request12: SendDataTools.sendAdvRequest(sendAdvReadCmd.Request12); break;
                    }
                }
                else if (AdvancedActivity._AdvWriteFlag == true)
                {
                    // Holds payloads built from separate fields. Steps whose data is already one
                    // stored array pass that array straight to sendAdvWrite.
                    byte[] tmpData;
                    switch (advWriteCmd)
                    {
                        case sendAdvWriteCmd.Write1:

                            // Pairs _BitSelect1 from the data record with the second byte of the
                            // _BitSelect1Tmp buffer held on AdvancedActivity itself.
                            tmpData = new byte[2] { AdvancedActivity._AdvData[0]._BitSelect1, AdvancedActivity._BitSelect1Tmp[1] };
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write1, tmpData);
                            break;
                        case sendAdvWriteCmd.Write2:

                            tmpData = new byte[0];
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write2, AdvancedActivity._AdvData[0]._writeModelName);
                            break;
                        case sendAdvWriteCmd.Write3:

                            tmpData = new byte[2] { AdvancedActivity._AdvData[0]._writeKWLimit[0], AdvancedActivity._AdvData[0]._writeKWLimit[1] };
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write3, tmpData);
                            break;
                        case sendAdvWriteCmd.Write4:

                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write4, AdvancedActivity._AdvData[0]._writeKWH);
                            break;
                        case sendAdvWriteCmd.Write5:
                            // Payload size depends on the model: 2 bytes for _7k200, and 4 bytes
                            // for _55k with _writeScanBetween appended. For any other machine type
                            // this case sends nothing and the step stays at Write5.
                            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                            {
                                tmpData = new byte[2] { AdvancedActivity._AdvData[0]._writeOVR[0], AdvancedActivity._AdvData[0]._writeOVR[1] };
                                SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write5, tmpData);

                            }
                            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                            {
                                tmpData = new byte[4] { AdvancedActivity._AdvData[0]._writeOVR[0], AdvancedActivity._AdvData[0]._writeOVR[1],
                                                        AdvancedActivity._AdvData[0]._writeScanBetween[0], AdvancedActivity._AdvData[0]._writeScanBetween[1]
                                };
                                SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write5, tmpData);
                            }
                            break;
                        case sendAdvWriteCmd.Write6:

                            tmpData = new byte[0];
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write6, AdvancedActivity._AdvData[0]._writeCompenyName);
                            break;
                        case sendAdvWriteCmd.Write7:

                            // Four bytes: the two _writeVpset bytes, then _BitSelect2 and the
                            // second byte of _BitSelect2Tmp, the same pairing of record field and
                            // Tmp byte used in Write1.
                            tmpData = new byte[4]{  AdvancedActivity._AdvData[0]._writeVpset[0],
                                                    AdvancedActivity._AdvData[0]._writeVpset[1],
                                                    AdvancedActivity._AdvData[0]._BitSelect2,
                                                    AdvancedActivity._BitSelect2Tmp[1] };
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write7, tmpData);
                            tmpData = new byte[0];
                            break;
                        case sendAdvWriteCmd.Write8:
                            tmpData = new byte[0];
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write8, AdvancedActivity._AdvData[0]._writeMachineNumber);
                            break;
                        case sendAdvWriteCmd.Write9:
                            tmpData = new byte[0];
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write9, AdvancedActivity._AdvData[0]._writeMachineNumber);
                            break;
                        case sendAdvWriteCmd.Write10:
                            tmpData = new byte[0];
                            // Write10 is sent between Write7 and Write8, so where it sits in this
                            // switch says nothing about when it is sent.
                            SendDataTools.sendAdvWrite(sendAdvWriteCmd.Write10, AdvancedActivity._AdvData[0]._writeK2);
                            break;
                    }

                }
                else if (AlarmErrorActivity.bAlarmRead == true)
                {
                    // Alarm and error requests repeat on every pass while their flag stays set.
                    // readBleData parses each reply but does not clear either flag.
                    SendDataTools.sendRequest(sendCommand.Alarm);
                }
                else if (AlarmErrorActivity.bErrorRead == true)
                {
                    SendDataTools.sendRequest(sendCommand.Error);
                }
                else
                {
                    // Default branch, taken when no screen flag is set: it walks the measurement
                    // requests by measureReqCount. Both model branches map 0 to 10 the same way,
                    // and a value outside 0 to 10 sends nothing. If neither measure screen flag is
                    // set, readBleData sends the reply to its final branch instead, and
                    // measureReqCount does not move.
                    if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                    {
                        switch (measureReqCount)
                        {
                            case 0: SendDataTools.sendRequest(sendCommand.Measure1); break;
                            case 1: SendDataTools.sendRequest(sendCommand.Measure2); break;
                            case 2: SendDataTools.sendRequest(sendCommand.Measure3); break;
                            case 3: SendDataTools.sendRequest(sendCommand.Measure4); break;
                            case 4: SendDataTools.sendRequest(sendCommand.Measure5); break;
                            case 5: SendDataTools.sendRequest(sendCommand.Measure6); break;
                            case 6: SendDataTools.sendRequest(sendCommand.Measure7); break;
                            case 7: SendDataTools.sendRequest(sendCommand.Measure8); break;
                            case 8: SendDataTools.sendRequest(sendCommand.Measure9); break;
                            case 9: SendDataTools.sendRequest(sendCommand.RetryTime); break;
                            case 10: SendDataTools.sendRequest(sendCommand.ID); break;
                        }
                    }
                    else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                    {
                        switch (measureReqCount)
                        {
                            case 0: SendDataTools.sendRequest(sendCommand.Measure1); break;
                            case 1: SendDataTools.sendRequest(sendCommand.Measure2); break;
                            case 2: SendDataTools.sendRequest(sendCommand.Measure3); break;
                            case 3: SendDataTools.sendRequest(sendCommand.Measure4); break;
                            case 4: SendDataTools.sendRequest(sendCommand.Measure5); break;
                            case 5: SendDataTools.sendRequest(sendCommand.Measure6); break;
                            case 6: SendDataTools.sendRequest(sendCommand.Measure7); break;
                            case 7: SendDataTools.sendRequest(sendCommand.Measure8); break;
                            case 8: SendDataTools.sendRequest(sendCommand.Measure9); break;
                            case 9: SendDataTools.sendRequest(sendCommand.RetryTime); break;
                            case 10: SendDataTools.sendRequest(sendCommand.ID); break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles one incoming frame. It routes by the same flag order as sendBleData and checks
        /// the leading bytes plus a step-specific value. Only a match parses the frame and advances
        /// the step; any other frame leaves the step alone, so the sender repeats it. The array
        /// must be long enough for every index the chosen path reads (up to data[10] for an error
        /// reply), or indexing throws.
        /// </summary>
        public static void readBleData(byte[] data)
        {
            //做基本取得資料
            if (BasicActivity.bBasicReadFlag == true)
            {
                // Frames starting 0xFF 0x03 are read replies. data[2] must equal the value listed
                // for the current step, which stops an unrelated or repeated frame from being
                // parsed as this step.
                if (data[0] == 0xFF && data[1] == 0x03)
                {

                    // The step cursor lives in basicReadCmd, not in this parser object, which is
                    // created anew for each accepted frame.
                    BasicSettingDataFunction basicData = new BasicSettingDataFunction();
                    switch (basicReadCmd)
                    {
                        case sendBasicReadCmd.Request1:
                            // Example: with basicReadCmd at Request1, a frame starting FF 03 04 is
                            // parsed and the cursor moves to Request2. A frame starting FF 03 0A
                            // is ignored instead, and Request1 is sent again on the next pass.
                            if (data[2] == 4)
                            {
                                basicData._basicReadRequest1(data);
                                basicReadCmd = sendBasicReadCmd.Request2;
                            }
                            break;
                        case sendBasicReadCmd.Request2:
                            if (data[2] == 10)
                            {
                                basicData._basicReadRequest2(data);
                                basicReadCmd = sendBasicReadCmd.Request3;
                            }
                            break;
                        case sendBasicReadCmd.Request3:
                            if (data[2] == 8)
                            {
                                basicData._basicReadRequest3(data);
                                basicReadCmd = sendBasicReadCmd.Request4;
                            }
                            break;
                        case sendBasicReadCmd.Request4:
                            if (data[2] == 10)
                            {
                                basicData._basicReadRequest4(data);
                                basicReadCmd = sendBasicReadCmd.Request5;
                            }
                            break;
                        case sendBasicReadCmd.Request5:
                            if (data[2] == 8)
                            {
                                basicData._basicReadRequest5(data);
                                basicReadCmd = sendBasicReadCmd.Request6;
                            }
                            break;
                        case sendBasicReadCmd.Request6:
                            if (data[2] == 10)
                            {
                                basicData._basicReadRequest6(data);
                                basicReadCmd = sendBasicReadCmd.Request7;
                            }
                            break;
                        case sendBasicReadCmd.Request7:
                            if (data[2] == 12)
                            {
                                basicData._basicReadRequest7(data);
                                basicReadCmd = sendBasicReadCmd.Request8;
                            }
                            break;
                        case sendBasicReadCmd.Request8:
                            if (data[2] == 0x2)
                            {
                                basicData._basicReadRequest8(data);
                                basicReadCmd = sendBasicReadCmd.Request9;
                            }
                            break;
                        case sendBasicReadCmd.Request9:
                            if (data[2] == 8)
                            {
                                basicData._basicReadRequest9(data);
                                basicReadCmd = sendBasicReadCmd.Request10;
                            }
                            break;
                        case sendBasicReadCmd.Request10:
                            if (data[2] == 0x2)
                            {
                                basicData._basicReadRequest10(data);
                                basicReadCmd = sendBasicReadCmd.Request11;
                            }
                            break;
                        case sendBasicReadCmd.Request11:
                            if (data[2] == 8)
                            {
                                basicData._basicReadRequest11(data);
                                basicReadCmd = sendBasicReadCmd.Request12;
                            }
                            break;
                        case sendBasicReadCmd.Request12:
                            if (data[2] == 10)
                            {
                                basicData._basicReadRequest12(data);
                                basicReadCmd = sendBasicReadCmd.Request13;
                            }
                            break;
                        case sendBasicReadCmd.Request13:
                            if (data[2] == 0x2)
                            {
                                basicData._basicReadRequest13(data);
                                basicReadCmd = sendBasicReadCmd.Request1;
                                // Clearing bBasicReadFlag hands the sender to the next flag in the
                                // priority chain on its following pass. Resetting the cursor first
                                // means the next basic read starts at Request1.
                                BasicActivity.bBasicReadFlag = false;
                            }
                            break;
                    }
                }
            }
            //做進階取得資料
            else if (MenuActivity._AdvAutoOffsetFlag == true)
            {

                // Logs data[5] for any frame with 0x64 and 0xDF in bytes two and three, before the
                // full match below decides whether to finish.
                if (data[1] == 0x64 && data[2] == 0xDF)
                {
                    System.Console.WriteLine(data[5]);
                }

                // Only this exact six-byte prefix, ending with data[5] equal to 0x01, clears the
                // flag. A frame with the same start but another data[5] leaves it set, and the
                // Write1 menu request is repeated.
                if (data[0] == 0xFF && data[1] == 0x64 && data[2] == 0xDF && data[3] == 0x02 && data[4] == 0x85 && data[5] == 0x01)
                {
                    MenuActivity._AdvAutoOffsetFlag = false;
                }
            }
            else if (MenuActivity._QuickReconnFlag == true)
            {
                // Same scheme for quick reconnect. Only this exact prefix, with 0x0A 0x15 in bytes
                // four and five, ends the repeated Write2 menu request.
                if (data[0] == 0xFF && data[1] == 0x64 && data[2] == 0xDF && data[3] == 0x0A && data[4] == 0x15 && data[5] == 0x01)
                {
                    MenuActivity._QuickReconnFlag = false;
                }
            }
            else if (CountryActivity._CountryReadFlag == true)
            {
                if (data[0] == 0xFF && data[1] == 0x03)
                {
                    CountrySettingDataFunction countryData = new CountrySettingDataFunction();
                    // Expected third byte for each step: Request1 0x02, Request2 0x0E, Request3
                    // 0x06, Request4 0x08, Request5 0x02, Request6 0x04, Request7 0x02, Request8
                    // 0x04.
                    switch (countryReadCmd)
                    {
                        case sendCountryReadCmd.Request1:
                            if (data[2] == 0x02)
                            {
                                countryData._CountryReadRequest1(data);
                                countryReadCmd = sendCountryReadCmd.Request2;
                            }
                            break;
                        case sendCountryReadCmd.Request2:
                            if (data[2] == 0x0E)
                            {
                                countryData._CountryReadRequest2(data);
                                countryReadCmd = sendCountryReadCmd.Request3;
                            }
                            break;
                        case sendCountryReadCmd.Request3:
                            if (data[2] == 0x06)
                            {
                                countryData._CountryReadRequest3(data);
                                countryReadCmd = sendCountryReadCmd.Request4;
                            }
                            break;
                        case sendCountryReadCmd.Request4:
                            if (data[2] == 0x08)
                            {
                                countryData._CountryReadRequest4(data);
                                countryReadCmd = sendCountryReadCmd.Request5;
                            }
                            break;
                        case sendCountryReadCmd.Request5:
                            if (data[2] == 0x02)
                            {
                                countryData._CountryReadRequest5(data);
                                countryReadCmd = sendCountryReadCmd.Request6;
                            }
                            break;
                        case sendCountryReadCmd.Request6:
                            if (data[2] == 0x04)
                            {
                                countryData._CountryReadRequest6(data);
                                countryReadCmd = sendCountryReadCmd.Request7;
                            }
                            break;
                        case sendCountryReadCmd.Request7:
                            if (data[2] == 0x02)
                            {
                                countryData._CountryReadRequest7(data);
                                countryReadCmd = sendCountryReadCmd.Request8;
                            }
                            break;
                        case sendCountryReadCmd.Request8:
                            if (data[2] == 0x04)
                            {
                                countryData._CountryReadRequest8(data);
                                countryReadCmd = sendCountryReadCmd.Request1;
                                // Clearing _CountryReadFlag lets the sender move down the priority
                                // chain on its next pass.
                                CountryActivity._CountryReadFlag = false;
                            }
                            break;
                    }
                }

            }
            else if (CountryActivity._CountryWriteFlag == true)
            {

                // Country write acknowledgments start 0xFF 0x10. Each step checks data[2], data[3]
                // and data[5], but never data[4]. The data[3] value differs for every step, so an
                // acknowledgment repeated for the previous step cannot advance the cursor.
                if (data[0] == 0xFF && data[1] == 0x10)
                {

                    switch (counteyWriteCmd)
                    {
                        case sendCountryWriteCmd.Write1:

                            if (data[2] == 0xC0 &&
                                data[3] == 0x81 &&
                                data[5] == 0x01)
                            {
                                counteyWriteCmd = sendCountryWriteCmd.Write2;
                            }
                            break;
                        case sendCountryWriteCmd.Write2:

                            // For each payload that sendBleData builds from fields, data[5] equals
                            // the number of two-byte values in it. Write2 sends 8 bytes and
                            // expects 0x04; Write3 sends 6 bytes and expects 0x03.
                            if (data[2] == 0xC0 &&
                                data[3] == 0x88 &&
                                data[5] == 0x04)
                            {
                                counteyWriteCmd = sendCountryWriteCmd.Write3;
                            }
                            break;

                        case sendCountryWriteCmd.Write3:

                            if (data[2] == 0xC0 &&
                                data[3] == 0x8C &&
                                data[5] == 0x03)
                            {
                                counteyWriteCmd = sendCountryWriteCmd.Write4;
                            }
                                break;
                        case sendCountryWriteCmd.Write4:

                            if (data[2] == 0xC0 &&
                                data[3] == 0x85 &&
                                data[5] == 0x01)
                            {
                                counteyWriteCmd = sendCountryWriteCmd.Write5;
                            }
                            break;
                        case sendCountryWriteCmd.Write5:
                            if (      data[2] == 0xC0 &&
                                data[3] == 0x8F &&
                                data[5] == 0x04)
                            {
                                counteyWriteCmd = sendCountryWriteCmd.Write6;
                            }
                            break;
                        case sendCountryWriteCmd.Write6:

                            if (data[2] == 0xC0 &&
                                data[3] == 0x93 &&
                                data[5] == 0x03)
                            {
                                // Jumps to Write8, not Write7. The chain runs Write1 to Write6,
                                // then Write8, Write9 and finally Write7.
                                counteyWriteCmd = sendCountryWriteCmd.Write8;
                            }
                            break;
                        case sendCountryWriteCmd.Write7:
                            if (      data[2] == 0xC0 &&
                                data[3] == 0x80 &&
                                data[5] == 0x01)
                            {
                                // Final acknowledgment. The cursor returns to Write1,
                                // countryWriteFlag records completion, and clearing
                                // _CountryWriteFlag stops further country writes.
                                counteyWriteCmd = sendCountryWriteCmd.Write1;
                                countryWriteFlag = true;
                                CountryActivity._CountryWriteFlag = false;
                            }
                            break;
                        case sendCountryWriteCmd.Write8:

                            if (data[2] == 0xC0 &&
                                data[3] == 0x9F &&
                                data[5] == 0x01)
                            {
                                counteyWriteCmd = sendCountryWriteCmd.Write9;
                            }
                            break;
                        case sendCountryWriteCmd.Write9:

                            if (data[2] == 0xC0 &&
                                data[3] == 0x98 &&
                                data[5] == 0x01)
                            {
                                // Write9 hands over to Write7, whose acknowledgment closes the
                                // sequence.
                                counteyWriteCmd = sendCountryWriteCmd.Write7;


                            }
                            break;
                    }
                }
            }
            else if (AdvancedActivity._AdvReadFlag == true)
            {
                //是不是讀狀態
                if (data[0] == 0xFF && data[1] == 0x03)
                {
                    AdvSettingDataFunction advData = new AdvSettingDataFunction();
                    // Expected third byte for each step: 0x02, 0x04, 0x02, 0x06, then 0x02 or 0x04
                    // for Request5 by model, then 0x0A, 0x0C, 0x08, 0x0A, 0x02, 0x04 and 0x02 for
                    // Request6 to Request12.
                    switch (advReadCmd)
                    {
                        case sendAdvReadCmd.Request1:
                            if (data[2] == 0x02)
                            {
                                advData._AdvReadRequest1(data);
                                advReadCmd = sendAdvReadCmd.Request2;
                            }
                            break;
                        case sendAdvReadCmd.Request2:
                            if (data[2] == 0x04)
                            {
                                advData._AdvReadRequest2(data);
                                advReadCmd = sendAdvReadCmd.Request3;
                            }
                            break;
                        case sendAdvReadCmd.Request3:
                            if (data[2] == 0x02)
                            {
                                advData._AdvReadRequest3(data);
                                advReadCmd = sendAdvReadCmd.Request4;
                            }
                            break;
                        case sendAdvReadCmd.Request4:
                            if (data[2] == 0x06)
                            {
                                advData._AdvReadRequest4(data);
                                advReadCmd = sendAdvReadCmd.Request5;
                            }
                            break;
                        case sendAdvReadCmd.Request5:
                            // Request5's reply size depends on the model: 0x02 for _7k200 and 0x04
                            // for _55k, the same 2-byte and 4-byte sizes as the Write5 payloads.
                            // For any other machine type no frame is accepted here, and Request5
                            // is repeated.
                            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                            {
                                if (data[2] == 0x02)
                                {
                                    advData._AdvReadRequest5(data);
                                    advReadCmd = sendAdvReadCmd.Request6;
                                }
                            }
                            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                            {
                                if (data[2] == 0x04)
                                {
                                    advData._AdvReadRequest5(data);
                                    advReadCmd = sendAdvReadCmd.Request6;
                                }
                            }
                            break;
                        case sendAdvReadCmd.Request6:
                            if (data[2] == 0x0A) {
                                advData._AdvReadRequest6(data);
                                advReadCmd = sendAdvReadCmd.Request7;
                            }    
                            break;
                        case sendAdvReadCmd.Request7:
                            if (data[2] == 0x0C) { 
                                advData._AdvReadRequest7(data);
                                advReadCmd = sendAdvReadCmd.Request8;
                            }
                            break;
                        case sendAdvReadCmd.Request8:
                            if (data[2] == 0x08)
                            {
                                advData._AdvReadRequest8(data);
                                advReadCmd = sendAdvReadCmd.Request9;
                            }
                            break;
                        case sendAdvReadCmd.Request9:
                            if (data[2] == 0x0A)
                            {
                                advData._AdvReadRequest9(data);
                                advReadCmd = sendAdvReadCmd.Request10;
                            }
                            break;
                        case sendAdvReadCmd.Request10:
                            if (data[2] == 0x02)
                            {
                                advData._AdvReadRequest10(data);
                                advReadCmd = sendAdvReadCmd.Request11;
                            }
                            break;
                        case sendAdvReadCmd.Request11:
                            if (data[2] == 0x04)
                            {
                                advData._AdvReadRequest11(data);
                                advReadCmd = sendAdvReadCmd.Request12;
                            }
                            break;
                        case sendAdvReadCmd.Request12:
                            if (data[2] == 0x02)
                            {
                                advData._AdvReadRequest12(data);
                                // Ends the advanced read. The sender moves to the next flag in the
                                // chain on its following pass.
                                AdvancedActivity._AdvReadFlag = false;
                                advReadCmd = sendAdvReadCmd.Request1;
                            }
                            break;
                    }
                }
            }
            else if (AdvancedActivity._AdvWriteFlag == true)
            {
                // Advanced write acknowledgments accept either 0x64 or 0x10 as the second byte,
                // whereas country writes accept only 0x10. Write4 is the only step matched on
                // data[2] equal to 0xCF rather than 0xC0. Every step has its own data[3] value.
                if (data[0] == 0xff && (data[1] == 0x64 || data[1] == 0x10))
                {

                    switch (advWriteCmd)
                    {
                        case sendAdvWriteCmd.Write1:

                            if (        data[2] == 0xC0 &&
                                        data[3] == 0x81 &&
                                        data[5] == 0x01)
                            {
                                advWriteCmd = sendAdvWriteCmd.Write2;
                            }
                            break;
                        case sendAdvWriteCmd.Write2:
                            if (        data[2] == 0xC0 &&
                                        data[3] == 0xB2 &&
                                        data[5] == 0x05)
                            {
                                advWriteCmd = sendAdvWriteCmd.Write3;
                            }
                            break;
                        case sendAdvWriteCmd.Write3:

                            if (        data[2] == 0xC0 &&
                                        data[3] == 0xB1 &&
                                        data[5] == 0x01)
                            {
                                advWriteCmd = sendAdvWriteCmd.Write4;
                            }
                            break;
                        case sendAdvWriteCmd.Write4:

                            if (        data[2] == 0xCF &&
                                        data[3] == 0x01 &&
                                        data[5] == 0x02)
                            {
                                advWriteCmd = sendAdvWriteCmd.Write5;
                            }
                            break;
                        case sendAdvWriteCmd.Write5:
                            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                            {
                                if (        data[2] == 0xC0 &&
                                            data[3] == 0x9D &&
                                            data[5] == 0x01)
                                {
                                    advWriteCmd = sendAdvWriteCmd.Write6;
                                }
                            }
                            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                            {
                                // The _55k acknowledgment expects data[5] equal to 0x02 because
                                // its Write5 payload carries two two-byte values; the _7k200
                                // payload carries one.
                                if (        data[2] == 0xC0 &&
                                            data[3] == 0x9D &&
                                            data[5] == 0x02)
                                {
                                    advWriteCmd = sendAdvWriteCmd.Write6;
                                }
                            }
                            break;
                        case sendAdvWriteCmd.Write6:

                            if (        data[2] == 0xC0 &&
                                        data[3] == 0xB7 &&
                                        data[5] == 0x05)
                            {
                                advWriteCmd = sendAdvWriteCmd.Write7;
                            }
                            break;
                        case sendAdvWriteCmd.Write7:
                            if (        data[2] == 0xC0 &&
                                        data[3] == 0x98 &&
                                        data[5] == 0x02)
                            {
                                // Write7 is followed by Write10, then Write8 and Write9, and
                                // Write9 closes the sequence.
                                advWriteCmd = sendAdvWriteCmd.Write10;
                            }
                            break;
                        case sendAdvWriteCmd.Write10:

                            if (        data[2] == 0xC0 &&
                                        data[3] == 0x86 &&
                                        data[5] == 0x01)
                            {
                                advWriteCmd = sendAdvWriteCmd.Write8;
                            }
                            break;
                        case sendAdvWriteCmd.Write8:

                            if (        data[2] == 0xC0 &&
                                        data[3] == 0xCC &&
                                        data[5] == 0x04)
                            {
                                advWriteCmd = sendAdvWriteCmd.Write9;
                            }
                            break;
                        case sendAdvWriteCmd.Write9:
                            if (        data[2] == 0xC0 &&
                                        data[3] == 0xD0 &&
                                        data[5] == 0x05)
                            {
                                // Final acknowledgment. The cursor is reset and _AdvWriteFlag is
                                // cleared, so the sender stops issuing advanced writes.
                                advWriteCmd = sendAdvWriteCmd.Write1;
                                AdvancedActivity._AdvWriteFlag = false;
                            }
                            break;
                    }
                }
            }//alarm讀取
            else if (AlarmErrorActivity.bAlarmRead == true)
            {
                // An alarm reply must carry 0x06 in its third byte, and the six bytes data[3] to
                // data[8] go to alarmConverter. The flag stays set, so polling continues.
                if (data[0] == 0xff && data[1] == 0x03 && data[2] == 0x06)
                {
                    AlarmErrorAnalysis alarmErrorAnalysis = new AlarmErrorAnalysis();
                    alarmErrorAnalysis.alarmConverter(data[3], data[4], data[5], data[6], data[7], data[8]);
                }
            }
            //Error讀取
            else if (AlarmErrorActivity.bErrorRead == true)
            {
                // An error reply carries 0x08, and its eight bytes data[3] to data[10] go to
                // errorConverter. Once this header matches, the frame must hold at least 11 bytes.
                if (data[0] == 0xff && data[1] == 0x03 && data[2] == 0x8)
                {
                    AlarmErrorAnalysis alarmErrorAnalysis = new AlarmErrorAnalysis();
                    alarmErrorAnalysis.errorConverter(data[3], data[4], data[5], data[6], data[7], data[8], data[9], data[10]);
                }
            }
            else if (measureActivity.measureFlag == true)
            {
                // A measurement reply is recognised by its third byte together with the current
                // step, because several steps share a value. 0x0E serves steps 0, 2 and 6; 0x0C
                // steps 1, 4 and 7; 0x0A steps 3, 5 and 8; 0x02 step 9; and 0x04 step 10. A frame
                // that does not match the current step is dropped, and the same request is sent
                // again.
                PV7200MeasureDataFunction _7200MeasurePvDataFuncClass = new PV7200MeasureDataFunction();
                
                // Only _7k200 replies are parsed here. With any other machine type the frame is
                // ignored and measureReqCount stays where it is.
                if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                {

                    if (data[0] == 0xff && data[1] == 3 && data[2] == 0xE)
                    {
                        if (measureReqCount == 0)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData1(data);
                            measureReqCount = 1;
                        }
                        else if (measureReqCount == 2)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData3(data);
                            measureReqCount = 3;
                        }
                        else if (measureReqCount == 6)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData7(data);
                            measureReqCount = 7;
                        }

                    }
                    else if(data[0] == 0xff && data[1] == 3 && data[2] == 0xC)
                    {
                        if (measureReqCount == 1)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData2(data);
                            measureReqCount = 2;
                        }
                        else if (measureReqCount == 4)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData5(data);
                            measureReqCount = 5;
                        }
                        else if (measureReqCount == 7)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData8(data);
                            measureReqCount = 8;
                        }

                    }
                    else if(data[0] == 0xff && data[1] == 3 && data[2] == 0xA)
                    {

                        if (measureReqCount == 3)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData4(data);
                            measureReqCount = 4;
                        }
                        else if (measureReqCount == 5)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData6(data);
                            measureReqCount = 6;
                        }
                        else if (measureReqCount == 8)
                        {
                            _7200MeasurePvDataFuncClass._MeasureData9(data);
                            measureReqCount = 9;
                        }

                    }
                    else if (data[0] == 0xff && data[1] == 3 && data[2] == 0x2)
                    {
                        if (measureReqCount == 9) { 
                            _7200MeasurePvDataFuncClass._MeasureDataRetryTime(data);
                            measureReqCount = 10;

                        }

                    }
                    else if (data[0] == 0xff && data[1] == 3 && data[2] == 0x04)
                    {
                        if (measureReqCount == 10)
                        {
                            _7200MeasurePvDataFuncClass._MeasureDataID(data);
                            // Step 10 wraps to 0, so the cycle restarts without any flag change
                            // and keeps running while this screen flag is set.
                            measureReqCount = 0;
                        }
                    }
                }

            }
            else if (MeasureActivity_55K_LV2.measureFlag == true)
            {
                // Uses the same step table as the _7k200 branch, with the 55K parser, and only
                // while Machine_Type is _55k.
                PV55KMeasureDataFunction _55KMeasurePvDataFuncClass = new PV55KMeasureDataFunction();

                if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                {

                    if (data[0] == 0xff && data[1] == 3 && data[2] == 0xE)
                    {
                        if (measureReqCount == 0)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData1(data);
                            measureReqCount = 1;
                        }
                        else if (measureReqCount == 2)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData3(data);
                            measureReqCount = 3;
                        }
                        else if (measureReqCount == 6)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData7(data);
                            measureReqCount = 7;
                        }

                    }
                    else if (data[0] == 0xff && data[1] == 3 && data[2] == 0xC)
                    {
                        if (measureReqCount == 1)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData2(data);
                            measureReqCount = 2;
                        }
                        else if (measureReqCount == 4)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData5(data);
                            measureReqCount = 5;
                        }
                        else if (measureReqCount == 7)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData8(data);
                            measureReqCount = 8;
                        }

                    }
                    else if (data[0] == 0xff && data[1] == 3 && data[2] == 0xA)
                    {

                        if (measureReqCount == 3)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData4(data);
                            measureReqCount = 4;
                        }
                        else if (measureReqCount == 5)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData6(data);
                            measureReqCount = 6;
                        }
                        else if (measureReqCount == 8)
                        {
                            _55KMeasurePvDataFuncClass._MeasureData9(data);
                            measureReqCount = 9;
                        }

                    }
                    else if (data[0] == 0xff && data[1] == 3 && data[2] == 0x2)
                    {
                        if (measureReqCount == 9)
                        {
                            _55KMeasurePvDataFuncClass._MeasureDataRetryTime(data);
                            measureReqCount = 10;
                        }
                    }
                    else if (data[0] == 0xff && data[1] == 3 && data[2] == 0x04)
                    {
                        if (measureReqCount == 10)
                        {
                            _55KMeasurePvDataFuncClass._MeasureDataID(data);
                            // Wraps to 0 like the _7k200 cycle, so the 55K measurement polling
                            // also repeats indefinitely.
                            measureReqCount = 0;
                        }
                    }
                }

            }
            else
            {
                // Fallback when no screen flag is set. It handles the short reply, with third byte
                // 0x02, to the ID and type queries. Each query is gated by its own send flag from
                // GattCallBackClass, which is cleared before the frame is used.
                if (data[0] == 0xff && data[1] == 0x03 && data[2] == 0x02)
                {

                    if (GattCallBackClass.sendinvIDFlag == true)
                    {
                        GattCallBackClass.sendinvIDFlag = false;
                        GattCallBackClass.readInvIDFlag = true;
                        // slaveNumber is the fifth byte plus one, cast to byte. 0x05 gives 6,
                        // while 0xFF wraps to 0, and that is the only case that sets id0Flag.
                        GattCallBackClass.slaveNumber = (byte)(data[4] + 1);
                        if (GattCallBackClass.slaveNumber == 0)
                        {
                            GattCallBackClass.id0Flag = true;
                        }
                    }
                    if (GattCallBackClass.sendinvTypeFlag == true)
                    {
                        GattCallBackClass.sendinvTypeFlag = false;
                        // The pair data[3] and data[4] selects the model: 0x01 0x78 maps to
                        // _7k200, and 0x02 0x26 maps to _55k. Any other pair clears
                        // sendinvTypeFlag without setting readInvTypeFlag or changing
                        // Machine_Type.
                        if (data[3] == 0x01 && data[4] == 0x78)
                        {
                            measureActivity.invTypeSelect = measureActivity.inverterType.PV7k2;
                            GattCallBackClass.readInvTypeFlag = true;
                            GattCallBackClass.Machine_Type = GattCallBackClass.machType._7k200;
                        }
                        else if (data[3] == 0x02 && data[4] == 0x26)
                        {
                            measureActivity.invTypeSelect = measureActivity.inverterType.PV55k;
                            GattCallBackClass.readInvTypeFlag = true;
                            GattCallBackClass.Machine_Type = GattCallBackClass.machType._55k;
                        }
                    }

                }

            }
            // Reached on every normal return, including rejected frames, so any frame shortens the
            // sender's current wait even when no step advanced.
            READ = true;
        }

    }
}
