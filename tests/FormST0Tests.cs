/*
 * Checks FormST0 with no modem attached: its opening controls, the port list, command framing, and
 * the text RegexHandleData leaves in msg for each reply. SetUp shows a new window for every test
 * and TearDown closes it. manualReset[1] is static, so tests that check it reset it first. They
 * then poll it with WaitOne(0), which returns at once, to see whether a reply was taken as
 * complete.
 */
namespace WindowsFormsST0.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Text;
    using System.Windows.Forms;
    using NUnit.Framework;

    /// <summary>
    /// The window as Program starts it, and the reply rules that every serial job rests on.
    /// </summary>
    [TestFixture]
    public class FormST0Tests
    {
        private FormST0 form;

        [SetUp]
        public void AbrirJanela()
        {
            this.form = new FormST0();
            this.form.Show();
        }

        [TearDown]
        public void FecharJanela()
        {
            this.form.Close();
        }

        [Test]
        public void JanelaAbreComControlesNoPrimeiroEstado()
        {
            Assert.AreEqual("Conectar", this.form.buttonSerialConnect.Text);
            Assert.IsFalse(this.form.buttonSerialConnect.Enabled);
            // Before a port is chosen, every job button and the message box must be disabled;
            // passing the control's Name makes a failure say which one.
            foreach (Control control in new Control[] { this.form.buttonSendMessage, this.form.buttonEnviarDado, this.form.buttonSinal, this.form.buttonEnviarTeste, this.form.buttonSalvarLOG, this.form.buttonApagarLOG, this.form.textBoxSendMessage })
            {
                Assert.IsFalse(control.Enabled, control.Name);
            }

            Assert.AreEqual("19200", this.Achar<ComboBox>("comboBoxBaudRate").Text);
            Assert.IsNotNull(this.Achar<PictureBox>("pictureBoxLogo").Image);
            Assert.IsNotNull(this.form.Icon);
        }

        [Test]
        public void ListaDePortasHabilitaConectarComBaudRateEscolhido()
        {
            // Opening and closing the drop-down, as a user would, is what the test expects to fill
            // the list with this machine's ports; expecting index 0 requires at least one port to
            // exist.
            ComboBox portas = this.Achar<ComboBox>("comboBoxSerialPort");
            portas.DroppedDown = true;
            portas.DroppedDown = false;

            CollectionAssert.AreEquivalent(SerialPort.GetPortNames(), portas.Items);
            Assert.AreEqual(0, portas.SelectedIndex);
            Assert.IsTrue(this.form.buttonSerialConnect.Enabled);
        }

        [Test]
        public void FormatMessageEmbrulhaComandoEmATeCR()
        {
            // The AT prefix and the final CR are added; CR is what the Modem program's LerComando
            // reads up to.
            byte[] mensagem = this.form.Format_Message(Encoding.ASCII.GetBytes("+CSQ"));
            Assert.AreEqual("AT+CSQ\r", Encoding.ASCII.GetString(mensagem));
        }

        /// <summary>
        /// Each reply is framed as the modem sends it, with CR LF around each line and sometimes
        /// the echoed command and a CR first. The expected text ends each line with a space and
        /// joins lines with \n, so \r\n+SBDREG:2,0\r\n\r\nOK\r\n gives Registrado, then Sem Erros,
        /// then OK.
        /// </summary>
        [TestCase("\r\nOK\r\n", "OK ")]
        [TestCase("\r\n0\r\n\r\nOK\r\n", "Operação Realizada com Sucesso \nOK ")]
        [TestCase("\r\n1\r\n\r\nOK\r\n", "Não Foi Possível Realizar a Operação \nOK ")]
        [TestCase("\r\n2\r\n\r\nOK\r\n", "Operação Realizada com Sucesso \nOK ")]
        [TestCase("\r\n3\r\n\r\nOK\r\n", "Ocorreu Um Erro, Consulte o Manual Para Mais Informações \nOK ")]
        [TestCase("AT+SBDWB=5\r\r\nREADY\r\n", "READY ")]
        [TestCase("AT+CSQ\r\r\n+CSQ:4\r\n\r\nOK\r\n", "Nível do sinal: 4 \nOK ")]
        [TestCase("\r\n+SBDREG:2,0\r\n\r\nOK\r\n", "Registrado \nSem Erros \nOK ")]
        [TestCase("\r\n+SBDREG:0,32\r\n\r\nOK\r\n", "Desanexado \nSem Serviço Disponível \nOK ")]
        [TestCase("\r\n+SBDREG:3,18\r\n\r\nOK\r\n", "Registro Negado \nPerda de Conexão \nOK ")]
        [TestCase("\r\n+SBDIX: 0, 7, 0, 0, 0, 0\r\n\r\nOK\r\n", "Mensagem Transmitida com Sucesso! \nNúmero de Sequência da Mensagem: 7\nNenhuma Mensagem SBD Para Receber do GSS \nOK ")]
        [TestCase("\r\n+SBDIX: 1, 42, 1, 3, 10, 0\r\n\r\nOK\r\n", "Mensagem Transmitida com Sucesso! \nNúmero de Sequência da Mensagem: 42\nMensagem SBD Recebida com Sucesso do GSS \nOK ")]
        [TestCase("\r\n+SBDIX: 2, 123, 2, 0, 0, 0\r\n\r\nOK\r\n", "Mensagem Transmitida com Sucesso! \nNúmero de Sequência da Mensagem: 123\nOcorreu um Erro \nOK ")]
        [TestCase("\r\n+SBDIX: 32, 7, 0, 0, 0, 0\r\n\r\nOK\r\n", "Erro, O sinal Deve Ter Nível Maior Que 1, Tente Novamente ou Consulte o Manual Para Mais Informações \nOK ")]
        public void RespostaInteiraViraTextoDoLog(string resposta, string texto)
        {
            Assert.AreEqual(texto, this.Receber(resposta));
        }

        [Test]
        public void RespostaPartidaSoEhLidaQuandoCompleta()
        {
            FormST0.manualReset[1].Reset();
            // Cut inside the final OK, with its closing CR LF still to come.
            List<byte> dados = this.Bytes("\r\n+CSQ:5\r\n\r\nO");
            this.form.RegexHandleData(ref dados);
            Assert.AreEqual(null, this.form.msg);
            Assert.IsFalse(FormST0.manualReset[1].WaitOne(0));

            dados.AddRange(Encoding.ASCII.GetBytes("K\r\n"));
            this.form.RegexHandleData(ref dados);
            Assert.AreEqual("Nível do sinal: 5 \nOK ", this.form.msg);
            Assert.IsTrue(FormST0.manualReset[1].WaitOne(0));
            // The list is passed by ref, and the consumed reply is expected to be removed from it.
            Assert.AreEqual(0, dados.Count);
        }

        [Test]
        public void IMEIPedidoEhGuardado()
        {
            // Set as a pending IMEI request would set it; the reply line then lands in num_IMEI
            // and the flag is cleared.
            this.form.flag_reqIMEI = true;
            Assert.AreEqual("Número de IMEI: 300234010000001\nOK ", this.Receber("AT+CGSN\r\r\n300234010000001\r\n\r\nOK\r\n"));
            Assert.AreEqual("300234010000001", this.form.num_IMEI);
            Assert.IsFalse(this.form.flag_reqIMEI);
        }

        [Test]
        public void RelatorioCIEVVaiParaCaixaDeEventosSemEncerrarEspera()
        {
            RichTextBox evento = this.Achar<RichTextBox>("richTextBoxEvento");
            FormST0.manualReset[1].Reset();
            // An unsolicited report, such as the one the Modem program sends after AT+CIER, must
            // not count as the answer the event waits for.
            this.Receber("\r\n+CIEV:0,3\r\n");
            Assert.IsFalse(FormST0.manualReset[1].WaitOne(0));
            // The event box is expected to fill through the message loop, so messages are pumped
            // up to 50 times 20 ms, about a second.
            for (int i = 0; i < 50 && evento.Text == ""; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            StringAssert.EndsWith("] - Nível do Sinal: 3 \n", evento.Text);
        }

        private string Receber(string resposta)
        {
            List<byte> dados = this.Bytes(resposta);
            this.form.RegexHandleData(ref dados);
            return this.form.msg;
        }

        private List<byte> Bytes(string texto)
        {
            return new List<byte>(Encoding.ASCII.GetBytes(texto));
        }

        /// <summary>
        /// Find with true searches nested containers; indexing [0] throws when no control has that
        /// name.
        /// </summary>
        private T Achar<T>(string nome) where T : Control
        {
            return (T)this.form.Controls.Find(nome, true)[0];
        }
    }
}
