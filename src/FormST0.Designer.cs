namespace WindowsFormsST0
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class FormST0
    {
        private System.IO.Ports.SerialPort serialPort;
        private IContainer components;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        public System.Windows.Forms.GroupBox groupBoxSerial;
        public ProgressBar progressBarConnect;
        private System.Windows.Forms.Label labelBaudRate;
        private System.Windows.Forms.ComboBox comboBoxBaudRate;
        public System.Windows.Forms.Button buttonSerialConnect;
        private System.Windows.Forms.Label labelSerialPort;
        private System.Windows.Forms.ComboBox comboBoxSerialPort;
        private System.Windows.Forms.RichTextBox richTextBoxLOG;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBoxSendMessage;
        public System.Windows.Forms.Button buttonSendMessage;
        public System.Windows.Forms.Button buttonEnviarDado;
        public System.Windows.Forms.Button buttonSinal;
        private System.Windows.Forms.ProgressBar progressBarSendMessage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox richTextBoxEvento;
        public System.Windows.Forms.Button buttonEnviarTeste;
        public System.Windows.Forms.Button buttonSalvarLOG;
        public System.Windows.Forms.Button buttonApagarLOG;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormST0));
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.groupBoxSerial = new System.Windows.Forms.GroupBox();
            this.progressBarConnect = new System.Windows.Forms.ProgressBar();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.comboBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.buttonSerialConnect = new System.Windows.Forms.Button();
            this.labelSerialPort = new System.Windows.Forms.Label();
            this.comboBoxSerialPort = new System.Windows.Forms.ComboBox();
            this.richTextBoxLOG = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSendMessage = new System.Windows.Forms.TextBox();
            this.buttonSendMessage = new System.Windows.Forms.Button();
            this.buttonEnviarDado = new System.Windows.Forms.Button();
            this.buttonSinal = new System.Windows.Forms.Button();
            this.progressBarSendMessage = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.richTextBoxEvento = new System.Windows.Forms.RichTextBox();
            this.buttonEnviarTeste = new System.Windows.Forms.Button();
            this.buttonSalvarLOG = new System.Windows.Forms.Button();
            this.buttonApagarLOG = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.groupBoxSerial.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(197, 68);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLogo.TabIndex = 27;
            this.pictureBoxLogo.TabStop = false;
            // 
            // groupBoxSerial
            // 
            this.groupBoxSerial.Controls.Add(this.progressBarConnect);
            this.groupBoxSerial.Controls.Add(this.labelBaudRate);
            this.groupBoxSerial.Controls.Add(this.comboBoxBaudRate);
            this.groupBoxSerial.Controls.Add(this.buttonSerialConnect);
            this.groupBoxSerial.Controls.Add(this.labelSerialPort);
            this.groupBoxSerial.Controls.Add(this.comboBoxSerialPort);
            this.groupBoxSerial.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSerial.Location = new System.Drawing.Point(12, 86);
            this.groupBoxSerial.Name = "groupBoxSerial";
            this.groupBoxSerial.Size = new System.Drawing.Size(197, 162);
            this.groupBoxSerial.TabIndex = 26;
            this.groupBoxSerial.TabStop = false;
            this.groupBoxSerial.Text = "Serial";
            // 
            // progressBarConnect
            // 
            this.progressBarConnect.BackColor = System.Drawing.Color.WhiteSmoke;
            this.progressBarConnect.Location = new System.Drawing.Point(9, 143);
            this.progressBarConnect.Name = "progressBarConnect";
            this.progressBarConnect.Size = new System.Drawing.Size(179, 10);
            this.progressBarConnect.TabIndex = 20;
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.AutoSize = true;
            this.labelBaudRate.Location = new System.Drawing.Point(6, 62);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Size = new System.Drawing.Size(70, 15);
            this.labelBaudRate.TabIndex = 7;
            this.labelBaudRate.Text = "Baud Rate";
            // 
            // comboBoxBaudRate
            // 
            this.comboBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaudRate.FormattingEnabled = true;
            this.comboBoxBaudRate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxBaudRate.Location = new System.Drawing.Point(9, 80);
            this.comboBoxBaudRate.Name = "comboBoxBaudRate";
            this.comboBoxBaudRate.Size = new System.Drawing.Size(179, 23);
            this.comboBoxBaudRate.TabIndex = 1;
            this.comboBoxBaudRate.SelectedIndexChanged += new System.EventHandler(this.comboBoxBaudRate_SelectedIndexChanged);
            // 
            // buttonSerialConnect
            // 
            this.buttonSerialConnect.Enabled = false;
            this.buttonSerialConnect.Location = new System.Drawing.Point(9, 114);
            this.buttonSerialConnect.Name = "buttonSerialConnect";
            this.buttonSerialConnect.Size = new System.Drawing.Size(179, 23);
            this.buttonSerialConnect.TabIndex = 2;
            this.buttonSerialConnect.Text = "Conectar";
            this.buttonSerialConnect.UseVisualStyleBackColor = true;
            this.buttonSerialConnect.Click += new System.EventHandler(this.buttonSerialConnect_Click);
            // 
            // labelSerialPort
            // 
            this.labelSerialPort.AutoSize = true;
            this.labelSerialPort.Location = new System.Drawing.Point(6, 19);
            this.labelSerialPort.Name = "labelSerialPort";
            this.labelSerialPort.Size = new System.Drawing.Size(42, 15);
            this.labelSerialPort.TabIndex = 3;
            this.labelSerialPort.Text = "Porta";
            // 
            // comboBoxSerialPort
            // 
            this.comboBoxSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSerialPort.FormattingEnabled = true;
            this.comboBoxSerialPort.Location = new System.Drawing.Point(9, 37);
            this.comboBoxSerialPort.Name = "comboBoxSerialPort";
            this.comboBoxSerialPort.Size = new System.Drawing.Size(179, 23);
            this.comboBoxSerialPort.TabIndex = 0;
            this.comboBoxSerialPort.DropDown += new System.EventHandler(this.comboBoxSerialPort_DropDown);
            // 
            // richTextBoxLOG
            // 
            this.richTextBoxLOG.Location = new System.Drawing.Point(215, 12);
            this.richTextBoxLOG.Name = "richTextBoxLOG";
            this.richTextBoxLOG.ReadOnly = true;
            this.richTextBoxLOG.Size = new System.Drawing.Size(386, 367);
            this.richTextBoxLOG.TabIndex = 25;
            this.richTextBoxLOG.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(246, 417);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(182, 15);
            this.label1.TabIndex = 24;
            this.label1.Text = "Enviar Mensagem Satelital";
            // 
            // textBoxSendMessage
            // 
            this.textBoxSendMessage.Enabled = false;
            this.textBoxSendMessage.Font = new System.Drawing.Font("Consolas", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSendMessage.Location = new System.Drawing.Point(215, 435);
            this.textBoxSendMessage.MaxLength = 800;
            this.textBoxSendMessage.Multiline = true;
            this.textBoxSendMessage.Name = "textBoxSendMessage";
            this.textBoxSendMessage.Size = new System.Drawing.Size(246, 81);
            this.textBoxSendMessage.TabIndex = 23;
            // 
            // buttonSendMessage
            // 
            this.buttonSendMessage.Enabled = false;
            this.buttonSendMessage.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonSendMessage.Location = new System.Drawing.Point(467, 435);
            this.buttonSendMessage.Name = "buttonSendMessage";
            this.buttonSendMessage.Size = new System.Drawing.Size(134, 23);
            this.buttonSendMessage.TabIndex = 22;
            this.buttonSendMessage.Text = "Enviar Mensagem";
            this.buttonSendMessage.UseVisualStyleBackColor = true;
            this.buttonSendMessage.Click += new System.EventHandler(this.buttonSendMessage_Click);
            // 
            // buttonEnviarDado
            // 
            this.buttonEnviarDado.Enabled = false;
            this.buttonEnviarDado.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonEnviarDado.Location = new System.Drawing.Point(467, 493);
            this.buttonEnviarDado.Name = "buttonEnviarDado";
            this.buttonEnviarDado.Size = new System.Drawing.Size(134, 23);
            this.buttonEnviarDado.TabIndex = 28;
            this.buttonEnviarDado.Text = "Enviar Dado";
            this.buttonEnviarDado.UseVisualStyleBackColor = true;
            this.buttonEnviarDado.Click += new System.EventHandler(this.buttonEnviarDado_Click);
            // 
            // buttonSinal
            // 
            this.buttonSinal.Enabled = false;
            this.buttonSinal.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonSinal.Location = new System.Drawing.Point(12, 350);
            this.buttonSinal.Name = "buttonSinal";
            this.buttonSinal.Size = new System.Drawing.Size(197, 23);
            this.buttonSinal.TabIndex = 29;
            this.buttonSinal.Text = "Requisitar Nível do Sinal";
            this.buttonSinal.UseVisualStyleBackColor = true;
            this.buttonSinal.Click += new System.EventHandler(this.buttonSinal_Click);
            // 
            // progressBarSendMessage
            // 
            this.progressBarSendMessage.Location = new System.Drawing.Point(12, 287);
            this.progressBarSendMessage.Name = "progressBarSendMessage";
            this.progressBarSendMessage.Size = new System.Drawing.Size(197, 22);
            this.progressBarSendMessage.TabIndex = 21;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(13, 269);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(196, 15);
            this.label2.TabIndex = 30;
            this.label2.Text = "Progresso Envio de Mensagem";
            // 
            // richTextBoxEvento
            // 
            this.richTextBoxEvento.Location = new System.Drawing.Point(12, 379);
            this.richTextBoxEvento.Name = "richTextBoxEvento";
            this.richTextBoxEvento.ReadOnly = true;
            this.richTextBoxEvento.Size = new System.Drawing.Size(197, 137);
            this.richTextBoxEvento.TabIndex = 31;
            this.richTextBoxEvento.Text = "";
            this.richTextBoxEvento.TextChanged += new System.EventHandler(this.richTextBoxEvento_TextChanged);
            // 
            // buttonEnviarTeste
            // 
            this.buttonEnviarTeste.Enabled = false;
            this.buttonEnviarTeste.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonEnviarTeste.Location = new System.Drawing.Point(467, 464);
            this.buttonEnviarTeste.Name = "buttonEnviarTeste";
            this.buttonEnviarTeste.Size = new System.Drawing.Size(134, 23);
            this.buttonEnviarTeste.TabIndex = 32;
            this.buttonEnviarTeste.Text = "Enviar Dado Teste";
            this.buttonEnviarTeste.UseVisualStyleBackColor = true;
            this.buttonEnviarTeste.Click += new System.EventHandler(this.buttonEnviarTeste_Click);
            // 
            // buttonSalvarLOG
            // 
            this.buttonSalvarLOG.Enabled = false;
            this.buttonSalvarLOG.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonSalvarLOG.Location = new System.Drawing.Point(417, 385);
            this.buttonSalvarLOG.Name = "buttonSalvarLOG";
            this.buttonSalvarLOG.Size = new System.Drawing.Size(89, 23);
            this.buttonSalvarLOG.TabIndex = 33;
            this.buttonSalvarLOG.Text = "Salvar LOG";
            this.buttonSalvarLOG.UseVisualStyleBackColor = true;
            this.buttonSalvarLOG.Click += new System.EventHandler(this.buttonSalvarLOG_Click);
            // 
            // buttonApagarLOG
            // 
            this.buttonApagarLOG.Enabled = false;
            this.buttonApagarLOG.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonApagarLOG.Location = new System.Drawing.Point(512, 385);
            this.buttonApagarLOG.Name = "buttonApagarLOG";
            this.buttonApagarLOG.Size = new System.Drawing.Size(89, 23);
            this.buttonApagarLOG.TabIndex = 34;
            this.buttonApagarLOG.Text = "Apagar LOG";
            this.buttonApagarLOG.UseVisualStyleBackColor = true;
            this.buttonApagarLOG.Click += new System.EventHandler(this.buttonApagarLOG_Click);
            // 
            // FormST0
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 528);
            this.Controls.Add(this.buttonApagarLOG);
            this.Controls.Add(this.buttonSalvarLOG);
            this.Controls.Add(this.buttonEnviarTeste);
            this.Controls.Add(this.richTextBoxEvento);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBarSendMessage);
            this.Controls.Add(this.buttonSinal);
            this.Controls.Add(this.buttonEnviarDado);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.groupBoxSerial);
            this.Controls.Add(this.richTextBoxLOG);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxSendMessage);
            this.Controls.Add(this.buttonSendMessage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormST0";
            this.Text = "ST0 Setup Tool";
            this.Load += new System.EventHandler(this.FormST0_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.groupBoxSerial.ResumeLayout(false);
            this.groupBoxSerial.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
