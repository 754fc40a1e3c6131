namespace WindowsFormsST0
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class Popupconf
    {
        private IContainer components;
        private System.Windows.Forms.Label labelPergunta;
        private System.Windows.Forms.Button buttonTentarNovamente;
        private System.Windows.Forms.Button buttonResetar;
        private System.Windows.Forms.Button buttonSalvarLOG;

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
            this.labelPergunta = new System.Windows.Forms.Label();
            this.buttonTentarNovamente = new System.Windows.Forms.Button();
            this.buttonResetar = new System.Windows.Forms.Button();
            this.buttonSalvarLOG = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPergunta
            // 
            this.labelPergunta.AutoSize = true;
            this.labelPergunta.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelPergunta.Location = new System.Drawing.Point(12, 15);
            this.labelPergunta.Name = "labelPergunta";
            this.labelPergunta.Size = new System.Drawing.Size(147, 15);
            this.labelPergunta.TabIndex = 0;
            this.labelPergunta.Text = "O que deseja fazer?";
            // 
            // buttonTentarNovamente
            // 
            this.buttonTentarNovamente.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonTentarNovamente.Location = new System.Drawing.Point(12, 45);
            this.buttonTentarNovamente.Name = "buttonTentarNovamente";
            this.buttonTentarNovamente.Size = new System.Drawing.Size(134, 23);
            this.buttonTentarNovamente.TabIndex = 1;
            this.buttonTentarNovamente.Text = "Tentar Novamente";
            this.buttonTentarNovamente.UseVisualStyleBackColor = true;
            this.buttonTentarNovamente.Click += new System.EventHandler(this.buttonTentarNovamente_Click);
            // 
            // buttonResetar
            // 
            this.buttonResetar.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonResetar.Location = new System.Drawing.Point(152, 45);
            this.buttonResetar.Name = "buttonResetar";
            this.buttonResetar.Size = new System.Drawing.Size(89, 23);
            this.buttonResetar.TabIndex = 2;
            this.buttonResetar.Text = "Resetar";
            this.buttonResetar.UseVisualStyleBackColor = true;
            this.buttonResetar.Click += new System.EventHandler(this.buttonResetar_Click);
            // 
            // buttonSalvarLOG
            // 
            this.buttonSalvarLOG.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.buttonSalvarLOG.Location = new System.Drawing.Point(247, 45);
            this.buttonSalvarLOG.Name = "buttonSalvarLOG";
            this.buttonSalvarLOG.Size = new System.Drawing.Size(89, 23);
            this.buttonSalvarLOG.TabIndex = 3;
            this.buttonSalvarLOG.Text = "Salvar LOG";
            this.buttonSalvarLOG.UseVisualStyleBackColor = true;
            this.buttonSalvarLOG.Click += new System.EventHandler(this.buttonSalvarLOG_Click);
            // 
            // Popupconf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 80);
            this.Controls.Add(this.buttonSalvarLOG);
            this.Controls.Add(this.buttonResetar);
            this.Controls.Add(this.buttonTentarNovamente);
            this.Controls.Add(this.labelPergunta);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Popupconf";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ST0 Setup Tool";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
