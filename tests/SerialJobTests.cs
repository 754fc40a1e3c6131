/*
 * Runs the serial jobs of FormST0 end to end against the Modem console program, reached through
 * the port named by MODEM_PORT. One window serves the whole fixture: SetUp connects before each
 * test, and TearDown drops unused answers and disconnects if still connected. Modal windows block
 * the click that opens them. So a Windows Forms timer, which still ticks inside their message
 * loop, applies the front step of the respostas queue to any visible window other than FormST0,
 * and dequeues that step once it acts.
 */
namespace WindowsFormsST0.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using NUnit.Framework;

    /// <summary>
    /// Each serial job through FormST0 as Program starts it, connected to the modem stand-in
    /// (stubs/with-modem.sh). Modal windows are answered from a timer, as a user would.
    /// </summary>
    [TestFixture]
    public class SerialJobTests
    {
        /// <summary>
        /// Used when MODEM_PORT is unset; it must be the terminal the Modem program is joined to.
        /// </summary>
        private static readonly string Porta = Environment.GetEnvironmentVariable("MODEM_PORT") ?? "/dev/ttyUSB0";
        /// <summary>
        /// Defaults to the same IMEI as the Modem program, so the two must change together.
        /// </summary>
        private static readonly string IMEI = Environment.GetEnvironmentVariable("MODEM_IMEI") ?? "300234010000001";
        private FormST0 form;
        private RichTextBox log;
        /// <summary>
        /// Steps run in order; each returns true only once it found and acted on its window, so a
        /// step waits in the queue until that window appears.
        /// </summary>
        private Queue<Func<Form, bool>> respostas = new Queue<Func<Form, bool>>();

        [TestFixtureSetUp]
        public void AbrirJanela()
        {
            this.form = new FormST0();
            this.form.Show();
            this.log = (RichTextBox)this.form.Controls.Find("richTextBoxLOG", true)[0];
            ComboBox portas = (ComboBox)this.form.Controls.Find("comboBoxSerialPort", true)[0];
            // Opening and closing the drop-down fills the port list before the port is picked by
            // name.
            portas.DroppedDown = true;
            portas.DroppedDown = false;
            portas.SelectedItem = Porta;

            var timer = new Timer { Interval = 100 };
            timer.Tick += this.ResponderJanela;
            timer.Start();
        }

        [TestFixtureTearDown]
        public void FecharJanela()
        {
            this.form.Close();
        }

        [SetUp]
        public void Conectar()
        {
            this.form.buttonSerialConnect.PerformClick();
            Assert.AreEqual("Desconectar", this.form.buttonSerialConnect.Text);
        }

        [TearDown]
        public void Desconectar()
        {
            // Leftover steps from a failed test would otherwise answer the next test's windows.
            this.respostas.Clear();
            // Clicking only when still connected keeps a test that ended disconnected from being
            // reconnected here.
            if (this.form.buttonSerialConnect.Text == "Desconectar")
            {
                this.form.buttonSerialConnect.PerformClick();
            }
        }

        [Test]
        public void DesconectarEConectar()
        {
            this.form.buttonSerialConnect.PerformClick();
            Assert.AreEqual("Conectar", this.form.buttonSerialConnect.Text);
            Assert.IsFalse(this.form.buttonSinal.Enabled);
            Assert.IsFalse(this.form.buttonEnviarTeste.Enabled);

            this.form.buttonSerialConnect.PerformClick();
            Assert.AreEqual("Desconectar", this.form.buttonSerialConnect.Text);
            Assert.AreEqual(this.form.progressBarConnect.Maximum, this.form.progressBarConnect.Value);
            Assert.IsTrue(this.form.buttonSinal.Enabled);
            Assert.IsTrue(this.form.buttonSendMessage.Enabled);
            Assert.IsTrue(this.form.buttonEnviarTeste.Enabled);
            Assert.IsTrue(this.form.buttonSalvarLOG.Enabled);
            Assert.IsTrue(this.form.buttonApagarLOG.Enabled);
        }

        [Test]
        public void RequisitarNivelDoSinal()
        {
            this.form.buttonSinal.PerformClick();
            StringAssert.EndsWith("] - Nível do sinal: 5 \nOK \n", this.log.Text);
        }

        [Test]
        public void EnviarMensagemTentaDeNovoESalvaLOG()
        {
            // Four windows are answered in turn: Tentar Novamente, then Salvar LOG in the next
            // Popupconf, then Cancel and OK in the windows that follow.
            this.Responder(this.Clicar("Tentar Novamente"), this.Clicar("Salvar LOG"), this.Clicar("Cancel"), this.Clicar("OK"));
            int inicio = this.log.Text.Length;
            this.form.buttonSendMessage.PerformClick();

            // Only lines starting with [ are entries; continuation lines such as OK are left out.
            string[] linhas = this.log.Text.Substring(inicio).Split('\n').Where(l => l.StartsWith("[")).ToArray();
            // Two runs of 8 entries: the retry starts again at index 8 with the IMEI, so 2 × 8 =
            // 16.
            Assert.AreEqual(16, linhas.Length);
            StringAssert.EndsWith("Número de IMEI: " + IMEI, linhas[0]);
            StringAssert.EndsWith("Primeiro Comando: OK ", linhas[1]);
            StringAssert.EndsWith("Terceiro Comando: OK ", linhas[3]);
            StringAssert.EndsWith("Sexto Comando: Registrado ", linhas[6]);
            StringAssert.EndsWith("Sétimo Comando: Operação Realizada com Sucesso ", linhas[7]);
            StringAssert.EndsWith("Número de IMEI: " + IMEI, linhas[8]);
            StringAssert.Contains("Nível do Sinal: 5", ((RichTextBox)this.form.Controls.Find("richTextBoxEvento", true)[0]).Text);
            CollectionAssert.IsEmpty(this.respostas);
            Assert.IsTrue(this.form.buttonEnviarDado.Enabled);
            Assert.IsTrue(this.form.buttonSendMessage.Enabled);
            // popupconf is static, and its choice is expected back at 10 once the job has read it.
            Assert.AreEqual(10, FormST0.popupconf.decisor);
        }

        [Test]
        public void EnviarDadoTesteEResetar()
        {
            this.Responder(this.Clicar("Resetar"));
            this.form.buttonEnviarTeste.PerformClick();

            StringAssert.Contains("Oitavo Comando: READY \n", this.log.Text);
            StringAssert.Contains("Nono Comando: Operação Realizada com Sucesso \nOK \n", this.log.Text);
            // numserie_msg is expected to hold the sequence number read from the SBDIX reply.
            StringAssert.Contains("Décimo Comando: Mensagem Transmitida com Sucesso! \nNúmero de Sequência da Mensagem: " + this.form.numserie_msg + "\n", this.log.Text);
            CollectionAssert.IsEmpty(this.respostas);
            Assert.IsTrue(this.form.buttonEnviarDado.Enabled);
            Assert.IsTrue(this.form.textBoxSendMessage.Enabled);
            Assert.IsFalse(this.form.buttonSendMessage.Enabled);
        }

        [Test]
        public void EnviarDadoRecusaTextoCurtoEEnviaTextoDoUsuario()
        {
            // Answers for three windows: the Popupconf after the test message, the box that
            // refuses abcd, and the Popupconf after the user's text.
            this.Responder(this.Clicar("Resetar"), this.Clicar("OK"), this.Clicar("Resetar"));
            this.form.buttonEnviarTeste.PerformClick();
            int sequencia = int.Parse(this.form.numserie_msg);
            string antes = this.log.Text;

            this.form.textBoxSendMessage.Text = "abcd";
            this.form.buttonEnviarDado.PerformClick();
            // A four-character text is refused before anything is logged.
            Assert.AreEqual(antes, this.log.Text);

            // The modem keeps the text, and so counts it, only when its checksum is right.
            this.form.textBoxSendMessage.Text = "Mensagem do usuario, 123!";
            // The 25-byte text is within the 1 to 340 bytes the Modem program accepts for
            // AT+SBDWB, and with signal 5 its SBDIX adds one to the sequence.
            this.form.buttonEnviarDado.PerformClick();
            Assert.AreEqual((sequencia + 1).ToString(), this.form.numserie_msg);
            StringAssert.EndsWith("Décimo Comando: Mensagem Transmitida com Sucesso! \nNúmero de Sequência da Mensagem: " + (sequencia + 1) + "\nNenhuma Mensagem SBD Para Receber do GSS \nOK \n", this.log.Text);
            CollectionAssert.IsEmpty(this.respostas);
        }

        [Test]
        public void SalvarLOGComIMEINoNomeDoArquivo()
        {
            string nome = null;
            string arquivo = Path.Combine(Path.GetTempPath(), "st0-log-teste.txt");
            File.Delete(arquivo);
            this.form.MsgLOG("linha do log", "REPORT", "TX");
            this.Responder(
                janela =>
                {
                    // The save dialog is found by the combo box holding the suggested name; until
                    // it shows, the step returns false and stays queued.
                    ComboBox caixa = janela.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Text.Contains("_LogTeste_IMEI_"));
                    if (caixa == null)
                    {
                        return false;
                    }

                    nome = caixa.Text;
                    caixa.Text = arquivo;
                    return this.Clicar("Save")(janela);
                },
                this.Clicar("OK"));
            this.form.buttonSalvarLOG.PerformClick();

            StringAssert.IsMatch("^[0-9]{8}_[0-9]{6}_LogTeste_IMEI_" + IMEI + "$", nome);
            // Read as UTF-16, the encoding the test expects the log to be saved in.
            StringAssert.Contains("linha do log", File.ReadAllText(arquivo, Encoding.Unicode));
            CollectionAssert.IsEmpty(this.respostas);
        }

        [Test]
        public void SalvarLOGSemRespostaAoIMEINaoTomaARespostaSeguintePorIMEI()
        {
            // While the modem reads the 10 data and 2 checksum bytes of an SBDWB it answers nothing,
            // so the IMEI request (8 bytes) that Salvar LOG sends first times out.
            FormST0.manualReset[1].Reset();
            // Written straight to the port, outside the form, so the Modem program waits in
            // LerBytes for 12 bytes.
            this.EscreverNoModem("AT+SBDWB=10\r");
            Assert.IsTrue(FormST0.manualReset[1].WaitOne(2000));
            // Cancel and OK answer the windows Salvar LOG opens after its IMEI request.
            this.Responder(this.Clicar("Cancel"), this.Clicar("OK"));
            this.form.buttonSalvarLOG.PerformClick();

            // The last 4 bytes draw the short reply of a wrong checksum.
            FormST0.manualReset[1].Reset();
            // With the 8 bytes of the IMEI request, these 4 complete the 12 the modem waits for.
            this.EscreverNoModem("abcd");
            Assert.IsTrue(FormST0.manualReset[1].WaitOne(2000));
            // The cleared flag shows the timed-out request was given up, so the checksum reply 2
            // is not stored as the IMEI.
            Assert.IsFalse(this.form.flag_reqIMEI);
            CollectionAssert.IsEmpty(this.respostas);
        }

        [Test]
        public void ApagarLOGSoComConfirmacao()
        {
            this.form.MsgLOG("linha do log", "REPORT", "TX");
            this.Responder(this.Clicar("No"));
            this.form.buttonApagarLOG.PerformClick();
            StringAssert.Contains("linha do log", this.log.Text);

            this.Responder(this.Clicar("Yes"));
            this.form.buttonApagarLOG.PerformClick();
            Assert.AreEqual("", this.log.Text);
        }

        private void Responder(params Func<Form, bool>[] passos)
        {
            foreach (var passo in passos)
            {
                this.respostas.Enqueue(passo);
            }
        }

        private void EscreverNoModem(string texto)
        {
            // The port device is opened as a plain file, alongside the form's own connection.
            using (var modem = new FileStream(Porta, FileMode.Open, FileAccess.Write))
            {
                byte[] dados = Encoding.ASCII.GetBytes(texto);
                modem.Write(dados, 0, dados.Length);
            }
        }

        private Func<Form, bool> Clicar(string texto)
        {
            return janela =>
            {
                // Only a visible button with exactly this caption is clicked, so captions such as
                // Cancel, OK, Yes, No and Save must match the system's dialog text.
                Button botao = janela.Controls.OfType<Button>().FirstOrDefault(b => b.Text == texto && b.Visible);
                if (botao != null)
                {
                    botao.PerformClick();
                }

                return botao != null;
            };
        }

        private void ResponderJanela(object sender, EventArgs e)
        {
            // ToList takes a snapshot, since a click can close a form while OpenForms is being
            // walked. After one step acts the tick returns, so at most one step runs per tick.
            foreach (Form janela in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is FormST0)).ToList())
            {
                if (this.respostas.Count > 0 && this.respostas.Peek()(janela))
                {
                    this.respostas.Dequeue();
                    return;
                }
            }
        }
    }
}
