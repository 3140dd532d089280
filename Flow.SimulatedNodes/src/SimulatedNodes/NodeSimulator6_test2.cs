/*
 * Runs five independent dataflows, each started by its own event: a periodic timer, events on pins
 * 11, 12 and 14, and records received by radio. The timer flow sends both ADC readings to serial,
 * but only while input P11 reads true. Pin 11 toggles var_bolvar, shows it on the status LED and
 * logs the month and day to a CSV file. Pin 12 resets the device, and pin 14 sends the current
 * flag to radio destination 0. Received records with Id 2 are wrapped together with the sender and
 * sent to serial. var_bolvar is the only state shared by the flows, so what pin 14 sends depends
 * on how many times pin 11 has fired.
 */
using System;
using System.Linq;
using Flow.NodeSimulator;

namespace Flow.SimulatedNodes
{
    public class NodeSimulator6_test2 : MsbNodeBase
    {
        /// <summary>
        /// Starts false by C# default, so the first pin 11 event makes it true, and each later
        /// event flips it again.
        /// </summary>
        private bool var_bolvar;
        
        #region WaspMote Init
        
        public override void Init()
        {
            ApplicationName = "NodeSimulator6_test2";
            DigitalIO_P1_Set_Init(false, false, false, false, false, false, false, false);
            DigitalIO_P4_Set_Init(true, true, true, true, true, true, true, true);
            InitStatusLed(true, true);
            UART_Output_Init(115200);
            UART_Output_Init(115200);
            Core_DigitalIO_P1_Get_Init(true, true, true, true, true, true, true, true);
            DigitalIO_P4_Get_Init(false, false, false, false, false, false, false, false);
            AD12bit_Init(true, true, true);
            DigitalIO_P11_Event_Init(true, Callback_Pin11Triggered);
            DigitalIO_P12_Event_Init(true, Callback_Pin12Triggered);
            DigitalIO_P14_Event_Init(true, Callback_Pin14Triggered);
            // Every record received by radio enters through this callback and reaches Dataflow5.
            Record_ReceivedFromRadio_Init(true, true, Callback_RadioRecordReceived);
            Dataflow1_Init();
            Dataflow2_Init();
            Dataflow3_Init();
            Dataflow4_Init();
            Dataflow5_Init();
        }

        private void Callback_Pin11Triggered()
        {
            Dataflow2_Callback_Pin11Triggered();
        }

        private void Callback_Pin12Triggered()
        {
            Dataflow3_Callback_Pin12Triggered();
        }

        private void Callback_Pin14Triggered()
        {
            Dataflow4_Callback_Pin14Triggered();
        }

        private void Callback_RadioRecordReceived(Boolean Broadcast, int Sender, Record Record)
        {
            Dataflow5_Callback_RadioRecordReceived(Broadcast, Sender, Record);
        }

        #endregion  // WaspMote Init
        #region WaspMote Init
                private void Dataflow1_Init()
		{

			// Registers Dataflow1_Callback_TimerElapsed on a periodic timer with period argument
			// 5. Whether the flow actually runs is decided per tick in that callback.
			PeriodicTimers_Init(5, Dataflow1_Callback_TimerElapsed);
		}

		private void Dataflow1_Callback_TimerElapsed()
		{
            Boolean var_P11in;
            Boolean var_P12in;
            Boolean var_P13in;
            Boolean var_P14in;
            Boolean var_RTCInt;
            Boolean var_RTCAlarm;
            Boolean var_P17in;
            Boolean var_Reset;
            // All eight port 1 inputs are read in one call, but only the first gates the flow.
            Core_DigitalIO_P1_Get(out var_P11in , out var_P12in , out var_P13in , out var_P14in , out var_RTCInt , out var_RTCAlarm , out var_P17in , out var_Reset);
            Boolean var_P11in_ = var_P11in;
            // When P11 reads false the tick does nothing, so serial output appears only on ticks
            // where that input is set.
            if (var_P11in_)
                Dataflow1_Flow();
		}

        #endregion  // WaspMote Init
        private void Dataflow1_Flow()
        {
            int var_ADC1;
            int var_ADC2;
            AD12bit_Get(out var_ADC1 , out var_ADC2);
            Record var_myRec = new Record("myRec" , 1);
            var_myRec.AddData("num1" , var_ADC1);
            var_myRec.AddData("num2" , var_ADC2);

            Record_ToSerial(var_myRec);
        }

        #region WaspMote Init
                private void Dataflow2_Init()
		{
		}

		private void Dataflow2_Callback_Pin11Triggered()
		{
			Dataflow2_Flow();
		}

        #endregion  // WaspMote Init
        private void Dataflow2_Flow()
        {
            bool bool_toInv = var_bolvar;
            // The flag is read, inverted and written back before the LED is set, so the LED shows
            // the new value: starting from false, the first event stores true and lights the LED.
            bool bool_inv = !bool_toInv;
            var_bolvar = bool_inv;
            bool bool_toSet = var_bolvar;
            SetStatusLed(bool_toSet);

            String filename = "Testfile.csv";
            int var_Year;
            int var_Month;
            int var_Day;

            int var_Weekday;
            int var_Hours;
            int var_Minutes;
            int var_Seconds;

            // All seven time fields are filled, but only the month and day go into the record.
            GetCurrentTime(out var_Year , out var_Month , out var_Day , out var_Weekday , out var_Hours , out var_Minutes , out var_Seconds);

            Record record1 = new Record("myRec" , 1);
            record1.AddData("num1" , var_Month);
            record1.AddData("num2" , var_Day);

            // Record_ToFile is used here, unlike Record_ToFileWithTimestamp in the other nodes'
            // flows, so these lines carry no timestamp.
            Record_ToFile(filename , record1);
        }

        #region WaspMote Init
                private void Dataflow3_Init()
		{
		}

		private void Dataflow3_Callback_Pin12Triggered()
		{
			Dataflow3_Flow();
		}

        #endregion  // WaspMote Init
        private void Dataflow3_Flow()
        {
            // Mode is passed unchanged to Core_ResetDevice.
            int Mode = 2;

            Core_ResetDevice(Mode);
        }

        #region WaspMote Init
                private void Dataflow4_Init()
		{
		}

		private void Dataflow4_Callback_Pin14Triggered()
		{
			Dataflow4_Flow();
		}

        #endregion  // WaspMote Init
        private void Dataflow4_Flow()
        {
            bool bool_toSend = var_bolvar;
            // The second constructor argument, 2, equals the Id that Dataflow5 accepts, so a node
            // running this code accepts the records sent by this flow.
            Record Record1 = new Record("Record1" , 2);
            Record1.AddData("bool1" , bool_toSend);
            int Destination = 0;
            Record_ToRadio(Destination , Record1);

        }

        #region WaspMote Init
                private void Dataflow5_Init()
		{
		}

		private void Dataflow5_Callback_RadioRecordReceived(Boolean Broadcast, int Sender, Record Record)
		{
            // Record ID must match that set by radio. Ignore if not
            if (Record.Id != 2)
                return;
			Dataflow5_Flow(Broadcast, Sender, Record);
		}

        #endregion  // WaspMote Init
        private void Dataflow5_Flow(Boolean Broadcast, int Sender, Record Record)
        {
            // Record ID must match that set by radio. Ignore if not
            if (Record.Id != 2)
                return;

            // The received record is nested whole under "record", with the sender number under
            // "from". The Broadcast flag is not stored.
            Record recNum = new Record("recNum", 3);
            recNum.AddData("record", Record);
            recNum.AddData("from", Sender);
            Record_ToSerial(recNum);
        }
    }
}
