/*
 * Runs two dataflows. A left-button press samples the ADC, saves AD1/AD2 as a timestamped record
 * in datei.txt, sends the same record to radio destination 0, and then toggles var_Variable1 onto
 * the LEDs as Test7 does. Any record received by radio is sent unchanged to serial. var_Variable1
 * and var_Variable3 keep their state across presses.
 */
using System;
using Flow.NodeSimulator;

namespace Flow.SimulatedNodes
{
    public class Test7_2 : MsbNodeBase
    {
        private bool var_Variable1;
        private bool var_Variable2;
        private bool var_Variable3;

        #region WaspMote Init
        
        public override void Init()
        {
            ApplicationName = "Test7";
            DigitalIO_P1_Set_Init(false, false, false, false, false, false, false, false);
            DigitalIO_P4_Set_Init(false, false, false, false, true, true, true, true);
            InitStatusLed(true, true);
            UART_Output_Init(115200);
            Core_DigitalIO_P1_Get_Init(false, false, false, true, true, true, true, true);
            DigitalIO_P4_Get_Init(false, false, false, false, false, false, false, false);
            AD12bit_Init(true, false, false );
            MSB430S_LEDs_Init( );
            Beeper_Init( );
            LeftButtonPressed_Init(Callback_LeftButtonPressed);
            Record_ReceivedFromRadio_Init(true, true, Callback_RecordReceived);
            DF1_Init();
            DF2_Init();
        }

        private void Callback_LeftButtonPressed()
        {
            DF1_Callback_LeftButtonPressed();
        }

        private void Callback_RecordReceived(Boolean Broadcast, int Sender, Record Data)
        {
            DF2_Callback_RecordReceived(Broadcast, Sender, Data);
        }

        #endregion  // WaspMote Init

            
        private void DF1_Init()
        {
        }

        private void DF1_Callback_LeftButtonPressed()
        {
            DF1_Flow();
        }

        private void DF1_Flow()
        {
            //block8

            int var_ADC1;
            int var_ADC2;
            // Both channels are read in one call, so AD1 and AD2 come from the same sample.
            AD12bit_Get(out var_ADC1 , out var_ADC2);


            //block10
            int var_Dest = 0;

            //block4

            String var_file = "datei.txt";

            //block6
            Record var_recordVar = new Record("Record1" , 1);
            var_recordVar.AddData("AD1" , var_ADC1);
            var_recordVar.AddData("AD2" , var_ADC2);

            //block11

            Record_ToFileWithTimestamp(var_file , var_recordVar);
            // The same record object goes first to the file and then to the radio, so both carry
            // identical AD values.
            Record_ToRadio(var_Dest , var_recordVar);



            //block1
            bool var_Variable1Local = var_Variable1;

            bool var_Variable1Inv = !var_Variable1Local;
            var_Variable1 = var_Variable1Inv;
            bool Variable1 = var_Variable1;

            MSB430S_LEDs_redSet(Variable1);
            // Yellow gets the value from before the toggle, so it is always the opposite of red
            // and green.
            MSB430S_LEDs_yellowSet(var_Variable1Local);
            MSB430S_LEDs_greenSet(Variable1);

            // Both flags start false and each flips once per press, so var_Variable3 always equals
            // var_Variable1.
            var_Variable3 = !var_Variable3;

        }

        private void DF2_Init()
        {
        }

        private void DF2_Callback_RecordReceived(Boolean Broadcast, int Sender, Record Data)
        {
            DF2_Flow(Broadcast, Sender, Data);
        }

        private void DF2_Flow(Boolean Broadcast, int Sender, Record Data)
        {
            // The whole received record goes to serial with no Id filter, unlike the radio handler
            // in NodeSimulator6_test2, so every received record is echoed.
            Record_ToSerial(Data);
        }



    }


}
