/*
 * Saves each detected RFID tag as a line in a text file. On a periodic timer it flips
 * var_Variable1 and passes the new value to Wytham_RFIDEnabled_Set, so successive ticks alternate
 * between true and false. The two dataflows share only var_Variable1, which only the timer flow
 * writes.
 */
using System;
using Flow.NodeSimulator;

namespace Flow.SimulatedNodes
{
    public class NodeSimulator6_test8 : MsbNodeBase
    {
        /// <summary>
        /// Starts false, so the first timer tick passes true, the second false, and so on.
        /// </summary>
        private bool var_Variable1;

        #region WaspMote Init
        
        public override void Init()
        {
            ApplicationName = "NodeSimulator6_test8";
            DigitalIO_P1_Set_Init(false, false, false, false, false, false, false, false);
            DigitalIO_P4_Set_Init(true, true, true, true, true, true, true, true);
            InitStatusLed(true, true);
            UART_Output_Init(115200);
            UART_Output_Init(115200);
            Core_DigitalIO_P1_Get_Init(true, true, true, true, true, true, true, true);
            DigitalIO_P4_Get_Init(false, false, false, false, false, false, false, false);
            AD12bit_Init(true, true, false);
            Wytham_Board_Init();
            Wytham_RFID_Tag_Detected_Init(Callback_RFIDTagDetected);
            Dataflow1_Init();
            Dataflow2_Init();
        }

        private void Callback_RFIDTagDetected(String RFIDTag)
        {
            Dataflow1_Callback_RFIDTagDetected(RFIDTag);
        }

        #endregion  // WaspMote Init
        private void Dataflow1_Init()
        {
        }

        private void Dataflow1_Callback_RFIDTagDetected(String RFIDTag)
        {
            Dataflow1_Flow(RFIDTag);
        }

        private void Dataflow1_Flow(String RFIDTag)
        {
            String FileName = "hallo.txt";
            // The tag string is written as received, one line per detection event.
            File_SaveLine(FileName, RFIDTag);
        }

        #region WaspMote Init
                private void Dataflow2_Init()
		{

			// Registers Dataflow2_Callback_TimerElapsed on a periodic timer with period argument
			// 10. Every tick runs the flow, with no condition.
			PeriodicTimers_Init(10, Dataflow2_Callback_TimerElapsed);
		}

		private void Dataflow2_Callback_TimerElapsed()
		{
			Dataflow2_Flow();
		}

        #endregion  // WaspMote Init
        private void Dataflow2_Flow()
        {

            bool var_Variable1Local = var_Variable1;

            bool var_Variable1Inv = !var_Variable1Local;
            var_Variable1 = var_Variable1Inv;
            // The value passed on is the new, inverted one, read back from the field after the
            // write.
            bool bool_Variable1Notout = var_Variable1;

            Wytham_RFIDEnabled_Set(bool_Variable1Notout);
            
        }
    }
}
