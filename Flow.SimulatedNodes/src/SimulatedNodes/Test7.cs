/*
 * Each left-button press toggles var_Variable1 and drives three LEDs from it. Red and green show
 * the new value and yellow shows the value before the toggle, so yellow is always the opposite of
 * the other two. Nothing else runs after Init.
 */
using Flow.NodeSimulator;

namespace Flow.SimulatedNodes
{
    public class Test7 : MsbNodeBase
    {
        private bool var_Variable1;
        private bool var_Variable2;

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
            AD12bit_Init(true, true, true);
            MSB430S_LEDs_Init( );
            Beeper_Init( );
            LeftButtonPressed_Init(Callback_LeftButtonPressed);
            DF1_Init();
        }

        private void Callback_LeftButtonPressed()
        {
            DF1_Callback_LeftButtonPressed();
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
            bool var_Variable1Local = var_Variable1;

            bool var_Variable1Inv = !var_Variable1Local;
            var_Variable1 = var_Variable1Inv;
            bool Variable1 = var_Variable1;

            // First press: var_Variable1 goes from false to true, so red and green are on and
            // yellow is off. Second press: red and green are off and yellow is on.
            MSB430S_LEDs_redSet(Variable1);
            MSB430S_LEDs_yellowSet(var_Variable1Local);
            MSB430S_LEDs_greenSet(Variable1);

        }
    }
}
