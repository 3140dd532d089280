/*
 * On each one-wire bus change reported by the board, reads the bus status and the environmental
 * sensor values and appends two timestamped records to the same CSV file. Init registers
 * Callback_OneWireBusChangeDetected, which forwards through
 * Dataflow1_Callback_OneWireBusChangeDetected to Dataflow1_Flow. The flow keeps nothing between
 * calls, so every event writes readings taken at that moment. The first record holds the bus ID
 * both as text and as a number. The second holds the first two environmental values.
 */
using System;
using Flow.NodeSimulator;

namespace Flow.SimulatedNodes
{
    public class NodeSimulator6_est7 : MsbNodeBase
    {
        private bool var_myBool;
        

        #region WaspMote Init
        
        public override void Init()
        {
            ApplicationName = "NodeSimulator6_est7";
            DigitalIO_P1_Set_Init(false, false, false, false, false, false, false, false);
            DigitalIO_P4_Set_Init(true, true, true, true, true, true, true, true);
            InitStatusLed(true, true);
            UART_Output_Init(115200);
            UART_Output_Init(115200);
            Core_DigitalIO_P1_Get_Init(true, true, true, true, true, true, true, true);
            DigitalIO_P4_Get_Init(false, false, false, false, false, false, false, false);
            AD12bit_Init(true, true, false);
            Wytham_Board_Init();
            Wytham_OneWireBusChange_Detected_Init(Callback_OneWireBusChangeDetected);
            Dataflow1_Init();
        }

        private void Callback_OneWireBusChangeDetected()
        {
            Dataflow1_Callback_OneWireBusChangeDetected();
        }

        #endregion  // WaspMote Init

        private void Dataflow1_Init()
        {
        }

        private void Dataflow1_Callback_OneWireBusChangeDetected()
        {
            Dataflow1_Flow();
        }

        private void Dataflow1_Flow()
        {
            String FileName = "datafile.csv";

            int Status;
            int OneWireID;
            String OneWireID_str;
            int OneWireTemp;
            String OneWireTemp_str;
            int OneWireHumidity;
            String OneWireHumidity_str;
            int Dimmer;
            String Dimmer_str;
            int CO2;
            String CO2_str;
            // A single call fills all eleven out values, so they come from the same bus read.
            Wytham_OneWireBusStatus_Get(out Status , out OneWireID , out OneWireID_str, out OneWireTemp, out OneWireTemp_str, out OneWireHumidity, out OneWireHumidity_str , out Dimmer , out Dimmer_str , out CO2 , out CO2_str);

            // The two records use different names and second arguments ("textnumber"/2 against
            // "doublenumber"/3), which keeps their lines apart in the shared file.
            Record record1 = new Record("textnumber" , 2);
            record1.AddData("text" , OneWireID_str);
            record1.AddData("number" , OneWireID);

            // record1 is written before the environmental values are read, so for one event the
            // file always gets record1 first and then record2.
            Record_ToFileWithTimestamp(FileName , record1);

             int EnvBusNodeBat , EnvBusNodePsolar , EnvBusNodePload , EnvBusNodeVsolar , EnvBusNodeVload , EnvBusNodeIsolar , EnvBusNodeIload , EnvBusNodeSoC , EnvBusNodeDoD , EnvBusNodeVbat;
            // This call fills ten out values in one pass, and only the first two reach record2.
            Wytham_OneWireBusEnvironmentalSensors_Get(out EnvBusNodeBat , out EnvBusNodePsolar , out EnvBusNodePload , out EnvBusNodeVsolar , out EnvBusNodeVload , out EnvBusNodeIsolar , out EnvBusNodeIload , out EnvBusNodeSoC , out EnvBusNodeDoD , out EnvBusNodeVbat);

            Record record2 = new Record("doublenumber" , 3);
            record2.AddData("num1" , EnvBusNodeBat);
            record2.AddData("num2" , EnvBusNodePsolar);

            Record_ToFileWithTimestamp(FileName , record2);
        }
    }
}
