namespace WindowsFormsST0
{
    using System;
    using System.Windows.Forms;

    public partial class Popupconf : Form
    {
        /// <summary>
        /// The choice read by FormST0 after ShowDialog: 0 runs the setup again, 1 resets, 2 saves
        /// the log; the callers put it back to 10, which means nothing was chosen. Closing the
        /// window by its title bar leaves it as it is.
        /// </summary>
        public int decisor = 10;

        public Popupconf()
        {
            this.InitializeComponent();
        }

        private void buttonTentarNovamente_Click(object sender, EventArgs e)
        {
            this.decisor = 0;
            this.Close();
        }

        private void buttonResetar_Click(object sender, EventArgs e)
        {
            this.decisor = 1;
            this.Close();
        }

        private void buttonSalvarLOG_Click(object sender, EventArgs e)
        {
            this.decisor = 2;
            this.Close();
        }
    }
}
