/*
 * On each button press reported by the board, reads the battery voltage and appends it to a text
 * file as a one-field record with a timestamp. Init sets up the ports, status LED, serial output,
 * ADC and board, then registers Callback_ButtonPressed. That callback hands off to
 * Dataflow1_Callback_ButtonPressed, which runs Dataflow1_Flow. No state is kept between presses,
 * so each press writes one fresh line.
 */
using System;
using Flow.NodeSimulator;

namespace Flow.SimulatedNodes
{
    public class NodeSimulator10 : MsbNodeBase
    {
        #region WaspMote Init
        
        public override void Init()
        {
            ApplicationName = "NodeSimulator10";
            
            DigitalIO_P1_Set_Init( false, false, false, false, false, false, false, false );
            DigitalIO_P4_Set_Init( true, true, true, true, true, true, true, true );
            InitStatusLed( true, true );
            UART_Output_Init( 115200 );
            UART_Output_Init( 115200 );
            Core_DigitalIO_P1_Get_Init(true, true, true, true, true, true, true, true);
            DigitalIO_P4_Get_Init(false, false, false, false, false, false, false, false);
            AD12bit_Init(true, true, false);
            Wytham_Board_Init();
            // This registration is the only path into Dataflow1_Flow; no timer drives it.
            Wytham_ButtonPressed_Init(Callback_ButtonPressed);
            Dataflow1_Init();
        }

        private void Callback_ButtonPressed()
        {
            Dataflow1_Callback_ButtonPressed();
        }

        #endregion  // WaspMote Init

                /// <summary>
                /// Dataflow1 needs no setup of its own, so the body is empty, but Init still calls
                /// it.
                /// </summary>
                private void Dataflow1_Init()
        {
        }

        private void Dataflow1_Callback_ButtonPressed()
        {
            Dataflow1_Flow();
        }
        private void Dataflow1_Flow()
        {
            String txtfilename = "hallo.txt";
            int number;
            // The call fills number with whatever the board reports, and it is stored unscaled
            // under "nmbr".
            Wytham_BatteryVoltage_Get(out number);
            Record record1 = new Record("Record1" , 1);
            record1.AddData("nmbr", number);

            Record_ToFileWithTimestamp(txtfilename , record1);
        }
    }
}
