/*
 * Drives a serial-connected device. Each operation frames a Commands body with Format_Message,
 * writes it, then waits on manualReset[1] in 100 ms slices until parser signals a reply or the
 * slices run out. Incoming bytes, from the DataReceived event or the Mono polling thread, gather
 * in the static receivedDataList; RegexHandleData cuts them into delimited frames, passing signal
 * reports to parser2 and the others to parser. parser appends readable text to the shared msg,
 * which the sender logs through MsgLOG and then empties. Flags such as flag_reqIMEI tell parser
 * how to read the next reply, and the shared Popupconf dialog's decisor picks what follows a
 * finished sequence.
 */
namespace WindowsFormsST0
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    public partial class FormST0 : Form
    {
        /// <summary>
        /// Read only when the port list drops down, to enable the connect button. The constructor
        /// sets the baud index after InitializeComponent has wired SelectedIndexChanged, so this is
        /// already true once the form exists.
        /// </summary>
        public bool flag_enableserialbutton = false;
        /// <summary>
        /// Text built up by parser from reply frames. Every sender logs it after its wait and then
        /// sets it to "". It starts as null, which string concatenation treats as empty.
        /// </summary>
        public string msg;
        /// <summary>
        /// Latest signal level text from parser2; Thread_Segura hands it to DefinirTexto for the
        /// event box.
        /// </summary>
        public string msg1 = "";
        public bool flag_autosave = false;
        /// <summary>
        /// While true, parser reads the first qualifying frame as the 15-byte IMEI and then clears
        /// this flag itself.
        /// </summary>
        public bool flag_reqIMEI = false;
        /// <summary>
        /// Set only during connect; while true, any reply frame parser inspects sets
        /// start_comunication, whatever its content.
        /// </summary>
        public bool flag_reqIMEIopencom = false;
        /// <summary>
        /// Holds either the IMEI text or the sequence number from a transmit-status reply, which
        /// first sets it to "NULL". Cleared when the log is erased.
        /// </summary>
        public string numserie_msg = "";
        /// <summary>
        /// Last IMEI read; salvar_log puts it in the suggested file name. Erasing the log leaves it
        /// unchanged.
        /// </summary>
        public string num_IMEI = "";

        /// <summary>
        /// Checked by the connect handler after its wait to decide whether the device answered; set
        /// false on disconnect so each connect must get a fresh reply.
        /// </summary>
        public bool start_comunication = false;

        /// <summary>
        /// Static buffer of raw bytes read from the port. Reads append to it; RegexHandleData
        /// empties it only after a frame matched, so a reply split over several reads is rebuilt
        /// here.
        /// </summary>
        public static List<byte> receivedDataList = new List<byte>();

        private static AutoResetEvent esperar = new AutoResetEvent(true);

        public FormST0()
        {
            this.InitializeComponent();
            // Index 1 selects the second entry of the designer list. Setting it raises
            // SelectedIndexChanged, which sets flag_enableserialbutton.
            this.comboBoxBaudRate.SelectedIndex = 1;
        }

        /// <summary>
        /// Filled with two unset events in FormST0_Load. Index 1 is the one every sender resets and
        /// waits on and parser sets when it finishes a frame.
        /// </summary>
        public static List<ManualResetEvent> manualReset = new List<ManualResetEvent>();

        /// <summary>
        /// One dialog instance shared by all sequences. After it closes, its decisor value selects
        /// retry (0), continue (1) or save log (2); each branch writes 10 back before acting.
        /// </summary>
        public static Popupconf popupconf = new Popupconf();

        /// <summary>
        /// Command bodies without framing; Format_Message adds the two prefix bytes and the closing
        /// 0x0D. Each sender creates its own instance, so edits to oitavo or nono last only for
        /// that call.
        /// </summary>
        private class Commands
        {
            /// <summary>
            /// Left null here; enviar_msg and enviar_msg_teste fill it with the payload and its two
            /// check bytes.
            /// </summary>
            public byte[] nono;
            public byte[] primeiro = new byte[] { 0x26, 0x44, 0x30 };

            public byte[] segundo = new byte[] { 0x45, 0x30 };

            public byte[] terceiro = new byte[] { 0x2B, 0x43, 0x49, 0x45, 0x52, 0x3D, 0x31, 0x2C, 0x31, 0x2C, 0x30 };

            public byte[] quarto = new byte[] { 0x2B, 0x53, 0x42, 0x44, 0x41, 0x52, 0x45, 0x47, 0x3D, 0x31 };

            public byte[] quinto = new byte[] { 0x2B, 0x53, 0x42, 0x44, 0x4D, 0x54, 0x41, 0x3D, 0x31 };

            public byte[] sexto = new byte[] { 0x2B, 0x53, 0x42, 0x44, 0x52, 0x45, 0x47 };

            public byte[] setimo = new byte[] { 0x2B, 0x53, 0x42, 0x44, 0x44, 0x30 };

            /// <summary>
            /// enviar_msg replaces this body with one carrying the real byte count of the user's
            /// text.
            /// </summary>
            public byte[] oitavo = new byte[] { 0x2B, 0x53, 0x42, 0x44, 0x57, 0x42, 0x3D, 0x35 };

            public byte[] decimo = new byte[] { 0x2B, 0x53, 0x42, 0x44, 0x49, 0x58 };

            public byte[] nivel_de_sinal = new byte[] { 0x2B, 0x43, 0x53, 0x51 };

            public byte[] requisitar_IMEI = new byte[] { 0x2B, 0x43, 0x47, 0x53, 0x4E };
        }

        private void FormST0_Load(object sender, EventArgs e)
        {
            // Both events start unset. Every sender indexes manualReset[1], so this must run
            // before any button can send, which Load guarantees.
            manualReset.Add(new ManualResetEvent(false));
            manualReset.Add(new ManualResetEvent(false));
        }

        /// <summary>
        /// These delegates let worker-thread code reach the UI thread through Invoke; the senders
        /// also use Delegate_MsgLOG from the UI thread, where Invoke simply calls the method.
        /// </summary>
        public delegate void Delegate_setProgressBarValue(ProgressBar progressBar, int value);

        public delegate void Delegate_EnableOrDisableControl(Control control, bool state);

        public delegate void Delegate_controlChangeText(Control control, string text);

        public delegate void Delegate_MsgLOG(string msg, string type, string direction);

        /// <summary>
        /// Works from any thread: off the UI thread it re-invokes itself through Invoke and blocks
        /// until the UI thread has set the value. The value must lie within the bar's Minimum and
        /// Maximum; callers pass 0 to 100 or the bar's own limits.
        /// </summary>
        public void progressBarSetValue(ProgressBar progressBar, int value)
        {
            if (progressBar.InvokeRequired)
            {
                this.Invoke(new Delegate_setProgressBarValue(progressBarSetValue), new object[] { progressBar, value });
            }
            else
            {
                progressBar.Value = value;
            }
        }

        /// <summary>
        /// Same marshalling pattern as progressBarSetValue, for a control's Text.
        /// </summary>
        private void controlChangeText(Control control, string text)
        {
            if (control.InvokeRequired)
            {
                this.Invoke(new Delegate_controlChangeText(controlChangeText), new object[] { control, text });
            }
            else
            {
                control.Text = text;
            }
        }

        /// <summary>
        /// Rebuilds the list from the ports the system reports now. Clearing the items resets the
        /// selection to -1, so after a refresh the first port is selected; with no ports the box
        /// stays empty and the connect attempt fails on Open.
        /// </summary>
        public static void getSerialPorts(ComboBox comboBox)
        {
            string[] ports = SerialPort.GetPortNames();
            comboBox.Items.Clear();

            foreach (string s in ports)
            {
                if (comboBox.FindString(s) == -1)
                {
                    comboBox.Items.Add(s);
                }

                // Runs inside the loop, so it takes effect right after the first port is added.
                if (comboBox.Items.Count > 0 && comboBox.SelectedIndex == -1)
                {
                    comboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// true marks a live connection: full connect bar and the button text "Desconectar", which
        /// buttonSerialConnect_Click switches on. The text box and buttonEnviarDado stay disabled
        /// until a configurar run enables them.
        /// </summary>
        public void deviceConnectionUI(bool enabled)
        {
            if (enabled)
            {
                this.progressBarSetValue(this.progressBarConnect, this.progressBarConnect.Maximum);
                this.controlChangeText(this.buttonSerialConnect, "Desconectar");
                this.buttonSendMessage.Enabled = true;
                this.buttonSinal.Enabled = true;
                this.buttonApagarLOG.Enabled = true;
                this.buttonSalvarLOG.Enabled = true;
                this.buttonEnviarTeste.Enabled = true;
            }
            else
            {
                // Close serial port if open
                if (this.serialPort.IsOpen)
                {
                    // Closing the port also ends Thread_LerSerial, whose loop runs only while the
                    // port is open.
                    this.serialPort.Close();
                }

                // Disable communication components
                this.progressBarSetValue(this.progressBarConnect, this.progressBarConnect.Minimum);
                this.controlChangeText(this.buttonSerialConnect, "Conectar");
                this.buttonApagarLOG.Enabled = false;
                this.buttonSalvarLOG.Enabled = false;
                this.textBoxSendMessage.Enabled = false;
                this.buttonSendMessage.Enabled = false;
                this.buttonEnviarTeste.Enabled = false;
                this.buttonSinal.Enabled = false;
                this.buttonEnviarDado.Enabled = false;
                // Resets the sequence progress so the next connection starts from an empty bar.
                this.progressBarSetValue(this.progressBarSendMessage, 0);
            }
        }

        /// <summary>
        /// Result is the data length plus three: two prefix bytes, the body, then 0x0D. A 5-byte
        /// body gives an 8-byte message whose closing byte sits at index 7.
        /// </summary>
        public byte[] Format_Message(byte[] data)
        {
            byte[] result = new byte[data.Length + 3];
            result[0] = 0x41; // "A"
            result[1] = 0x54; // "T"

            for (int i = 0; i < data.Length; i++)
            {
                result[i + 2] = data[i];
            }

            result[data.Length + 2] = 0x0D;

            return result;
        }

        // Handle of Data received on Serial Port
        private void DataReceivedHandler(
                            object sender,
                            SerialDataReceivedEventArgs e)
        {
            try
            {
                // sender is the port that raised DataReceived, or the port handed in by
                // Thread_LerSerial, which passes null for e; e is not read.
                SerialPort serialPort = (SerialPort)sender;
                // Reads only what is buffered at this moment; a reply can arrive across several
                // calls, which is why bytes go into the shared list instead of being parsed alone.
                int bytes = serialPort.BytesToRead;
                byte[] recBuffer = new byte[bytes];
                serialPort.Read(recBuffer, 0, bytes);
                receivedDataList.AddRange(recBuffer);

                // DataReceived runs on a worker thread, so parsing here happens off the UI thread;
                // parser only changes fields and sets the event, and screen updates go through
                // Invoke elsewhere.
                RegexHandleData(ref receivedDataList);

            }
            catch (Exception ex)
            {
                // Any read or parse exception is reported in a message box instead of ending the
                // reading path.
                MessageBox.Show(ex.Message);
            }
        }

        private void Thread_LerSerial(object sender)
        {
            // Started only under Mono by the connect handler, with the opened port as the
            // argument.
            SerialPort serialPort = (SerialPort)sender;
            try
            {
                // The loop ends when the port is closed, for example by deviceConnectionUI(false).
                while (serialPort.IsOpen)
                {
                    if (serialPort.BytesToRead > 0)
                    {
                        this.DataReceivedHandler(serialPort, null);
                    }

                    // Short pause so the loop does not spin on an idle port.
                    Thread.Sleep(5);
                }
            }
            catch (Exception)
            {
                // The port was closed between the check and the read; the thread just ends.
            }
        }

        /// <summary>
        /// Turns the byte list into uppercase hex text, two characters per byte, so the regexes can
        /// find frames; matched hex is turned back into bytes for parsing. Example: bytes 0D 0A 4F
        /// 4B 0D 0A become "0D0A4F4B0D0A", which pattern matches whole, and parser then appends "OK
        /// " for it.
        /// </summary>
        public void RegexHandleData(ref List<byte> data)
        {
            // A frame is the shortest run between two 0D0A pairs, and it must end at the end of
            // the buffered text or just before "01". Each match's Value keeps both delimiter
            // pairs, which parser and parser2 index from.
            Regex pattern = new Regex(@"0D0A(.+?)0D0A(?=(\Z|01))");
            // Matches only frames that begin with this fixed 10-byte header; the byte right after
            // it is the level that parser2 reads at index 10.
            Regex pattern2 = new Regex(@"0D0A2B434945563A302C(.+?)0D0A(?=(\Z|01))");

            string str = ByteArrayToString(data.ToArray());
            var match2 = pattern2.Matches(str);
            var match = pattern.Matches(str);


            // Signal reports are handled before other frames on every call, in the order they
            // appear.
            for (int i = 0; i < match2.Count; i++)
            {
                // Rebuilds the frame bytes from the two hex characters of each byte.
                byte[] buffer = StringToByteArray(match2[i].Value);
                this.parser2(buffer);
            }

            for (int i = 0; i < match.Count; i++)
            {
                byte[] buffer = StringToByteArray(match[i].Value);
                // The shared buffer is emptied only when a reply matched; bytes that match
                // nothing stay and are joined with the next read.
                data.Clear();
                // A signal report alone also matches here; it went to parser2 above and answers no
                // command, so it must not end a sender's wait.
                if (!Regex.IsMatch(match[i].Value, @"^0D0A2B434945563A302C..0D0A$"))
                {
                    // parser sets manualReset[1] once it has scanned the frame, releasing
                    // whichever sender is waiting.
                    this.parser(buffer);
                }
            }
        }

        /// <summary>
        /// Walks the frame looking for a 0D0A pair followed by something other than another pair,
        /// then tests each known reply shape at that spot independently, appending text to msg for
        /// each shape that fits. Frames from RegexHandleData start with such a pair, so index 0 is
        /// normally where the shapes are checked.
        /// </summary>
        public void parser(byte[] data)
        {
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == 0x0D && data[i + 1] == 0x0A && (i < data.Length - 3))
                {
                    if ((data[i + 2] != 0x0D) && (data[i + 3] != 0x0A))
                    {
                        if (flag_reqIMEI == true || flag_reqIMEIopencom == true)
                        {
                            // The connect check wins over an IMEI read: during connect only
                            // start_comunication is set and nothing is copied.
                            if(flag_reqIMEIopencom == true)
                            {
                                start_comunication = true;
                                flag_reqIMEIopencom = false;
                            }
                            else
                            {
                                // Copies bytes 2 to 16 of the frame, the 15 after the opening
                                // pair. A 19-byte frame of pair, 15 bytes and pair yields exactly
                                // those 15 as text.
                                byte[] imei_ascii = new byte[15];
                                for (int imei_cont = 0; imei_cont < 15; imei_cont++)
                                {
                                    imei_ascii[imei_cont] = data[2 + imei_cont];
                                }
                                this.numserie_msg = asciiEncoding.GetString(imei_ascii);
                                msg = msg + "Número de IMEI: " + asciiEncoding.GetString(imei_ascii) + "\n";
                                num_IMEI = asciiEncoding.GetString(imei_ascii);
                                // Cleared after the first read, so later frames are not taken as
                                // the IMEI.
                                flag_reqIMEI = false;
                            }
                        }
                        if (data[i + 2] == 0x4F && data[i + 3] == 0x4B && data[i + 4] == 0x0D && data[i + 5] == 0x0A)
                        {
                            msg = msg + "OK ";
                        }
                        // Shape with a single result byte between the delimiters: 0x30 and 0x32
                        // give the success text, 0x31 the failure text, and any other byte the
                        // error text.
                        if (data[i + 3] == 0x0D && data[i + 4] == 0x0A)
                        {
                            if (data[i + 2] == 0x30)
                            {
                                msg = msg + "Operação Realizada com Sucesso " + "\n";

                            }
                            else if (data[i + 2] == 0x31)
                            {
                                msg = msg + "Não Foi Possível Realizar a Operação " + "\n";
                            }
                            else if (data[i + 2] == 0x32)
                            {
                                msg = msg + "Operação Realizada com Sucesso " + "\n";
                            }
                            else
                            {
                                msg = msg + "Ocorreu Um Erro, Consulte o Manual Para Mais Informações " + "\n";
                            }
                        }
                        if (data[i + 2] == 0x52 && data[i + 3] == 0x45 && data[i + 4] == 0x41 && data[i + 5] == 0x44 && data[i + 6] == 0x59 && data[i + 7] == 0x0D && data[i + 8] == 0x0A)
                        {
                            msg = msg + "READY ";
                        }
                        // Signal-level reply: a fixed five-byte header, one level byte at i+7,
                        // then the closing pair. Bytes 0x30 to 0x35 map to levels 0 to 5; any
                        // other byte adds nothing.
                        if ((data[i + 2] == 0x2B) && data[i + 3] == 0x43 && data[i + 4] == 0x53 && data[i + 5] == 0x51 && data[i + 6] == 0x3A && data[i + 8] == 0x0D && data[i + 9] == 0x0A)
                        {
                            if (data[i + 7] == 0x35)
                            {
                                msg = msg + "Nível do sinal: 5 " + "\n";
                            }
                            else if (data[i + 7] == 0x34)
                            {
                                msg = msg + "Nível do sinal: 4 " + "\n";
                            }
                            else if (data[i + 7] == 0x33)
                            {
                                msg = msg + "Nível do sinal: 3 " + "\n";
                            }
                            else if (data[i + 7] == 0x32)
                            {
                                msg = msg + "Nível do sinal: 2 " + "\n";
                            }
                            else if (data[i + 7] == 0x31)
                            {
                                msg = msg + "Nível do sinal: 1 " + "\n";
                            }
                            else if (data[i + 7] == 0x30)
                            {
                                msg = msg + "Nível do sinal: 0 " + "\n";
                            }
                        }

                        // Registration reply: a fixed header, a status byte at i+10, the separator
                        // 0x2C at i+11, then a one- or two-byte error field before the closing
                        // pair at i+13 or i+14.
                        if ((data[i + 2] == 0x2B) && data[i + 3] == 0x53 && data[i + 4] == 0x42 && data[i + 5] == 0x44 && data[i + 6] == 0x52 && data[i + 7] == 0x45 && data[i + 8] == 0x47 && data[i + 9] == 0x3A && data[i + 11] == 0x2C)
                        {
                            if ((data[i + 13] == 0x0D && data[i + 14] == 0x0A) || (data[i + 14] == 0x0D && data[i + 15] == 0x0A))
                            {
                                // Status bytes 0x30 to 0x33 select the four registration texts;
                                // other values add no status text but the error field is still
                                // read.
                                if (data[i + 10] == 0x30)
                                {
                                    msg = msg + "Desanexado " + "\n";
                                }
                                else if (data[i + 10] == 0x31)
                                {
                                    msg = msg + "Não Registrado " + " \n ";
                                }
                                else if (data[i + 10] == 0x32)
                                {
                                    msg = msg + "Registrado " + "\n";
                                }
                                else if (data[i + 10] == 0x33)
                                {
                                    msg = msg + "Registro Negado " + "\n";
                                }

                                // A non-delimiter at i+13 means a two-byte error field, which is
                                // packed into one number. Example: bytes 0x31 and 0x38 give (0x31
                                // << 8) + 0x38 = 0x3138, the "Perda de Conexão" case.
                                if (data[i + 13] != 0x0D)
                                {
                                    ushort reg_mod0;
                                    reg_mod0 = data[i + 12];
                                    reg_mod0 <<= 8;
                                    reg_mod0 += data[i + 13];
                                    if (reg_mod0 == 0x3030)
                                    {
                                        msg = msg + "Sem erros " + "\n";
                                    }
                                    else if (reg_mod0 == 0x3138)
                                    {
                                        msg = msg + "Perda de Conexão " + "\n";
                                    }
                                    else if (reg_mod0 == 0x3332)
                                    {
                                        msg = msg + "Sem Serviço Disponível " + "\n";
                                    }
                                    else if (reg_mod0 == 0x3336)
                                    {
                                        msg = msg + "Tente Mais Tarde, Deve Esperar 3 Minutos Desde o Último Registro " + "\n";
                                    }
                                    else
                                    {
                                        msg = msg + "Situação Desconhecida, Consultar o Manual Para Mais Informações " + "\n";
                                    }
                                }
                                else
                                {
                                    // A one-byte error field produces text only for 0x30; any
                                    // other single byte adds nothing.
                                    if (data[i + 12] == 0x30)
                                    {
                                        msg = msg + "Sem Erros " + "\n";
                                    }
                                }
                            }
                        }

                        // Transmit-status reply: status byte at i+10 and a sequence-number field
                        // starting at i+13 that is one to three bytes long.
                        if ((data[i + 2] == 0x2B) && data[i + 3] == 0x53 && data[i + 4] == 0x42 && data[i + 5] == 0x44 && data[i + 6] == 0x49 && data[i + 7] == 0x58 && data[i + 8] == 0x3A)
                        {
                            byte status_envio = data[i + 10];
                            numserie_msg = "NULL";
                            // Status 0x30, 0x31 or 0x32 counts as sent; every other value gives
                            // the low-signal error text and no sequence number is read.
                            if ((status_envio == 0x30) || (status_envio == 0x31) || (status_envio == 0x32))
                            {
                                msg = msg + "Mensagem Transmitida com Sucesso! " + "\n";
                                // The field length is found from where the separator 0x2C falls:
                                // at i+14 for one byte, i+15 for two, i+16 for three. The receive
                                // status is always the second byte after that separator, for
                                // example i+17 when the separator is at i+15.
                                if (data[i + 14] == 0x2C)
                                {
                                    byte[] num_sequencia = new byte[1];
                                    num_sequencia[0] = data[i + 13];
                                    byte status_recebimento = data[i + 16];
                                    msg = msg + "Número de Sequência da Mensagem: " + asciiEncoding.GetString(num_sequencia) + "\n";
                                    numserie_msg = asciiEncoding.GetString(num_sequencia);
                                    if (status_recebimento == 0x30)
                                    {
                                        msg = msg + "Nenhuma Mensagem SBD Para Receber do GSS " + "\n";
                                    }
                                    else if (status_recebimento == 0x31)
                                    {
                                        msg = msg + "Mensagem SBD Recebida com Sucesso do GSS " + "\n";
                                    }
                                    else if (status_recebimento == 0x32)
                                    {
                                        msg = msg + "Ocorreu um Erro " + "\n";
                                    }
                                }
                                else if (data[i + 15] == 0x2C)
                                {
                                    byte[] num_sequencia = new byte[2];
                                    num_sequencia[0] = data[i + 13];
                                    num_sequencia[1] = data[i + 14];
                                    byte status_recebimento = data[i + 17];
                                    numserie_msg = asciiEncoding.GetString(num_sequencia);
                                    msg = msg + "Número de Sequência da Mensagem: " + asciiEncoding.GetString(num_sequencia) + "\n";
                                    if (status_recebimento == 0x30)
                                    {
                                        msg = msg + "Nenhuma Mensagem SBD Para Receber do GSS " + "\n";

                                    }
                                    else if (status_recebimento == 0x31)
                                    {
                                        msg = msg + "Mensagem SBD Recebida com Sucesso do GSS " + "\n";
                                    }
                                    else if (status_recebimento == 0x32)
                                    {
                                        msg = msg + "Ocorreu um Erro " + "\n";
                                    }
                                }
                                else if (data[i + 16] == 0x2C)
                                {
                                    byte[] num_sequencia = new byte[3];
                                    num_sequencia[0] = data[i + 13];
                                    num_sequencia[1] = data[i + 14];
                                    num_sequencia[2] = data[i + 15];
                                    byte status_recebimento = data[i + 18];
                                    numserie_msg = asciiEncoding.GetString(num_sequencia);
                                    msg = msg + "Número de Sequência da Mensagem: " + asciiEncoding.GetString(num_sequencia) + "\n";
                                    if (status_recebimento == 0x30)
                                    {
                                        msg = msg + "Nenhuma Mensagem SBD para Receber do GSS " + "\n";
                                    }
                                    else if (status_recebimento == 0x31)
                                    {
                                        msg = msg + "Mensagem SBD Recebida com Sucesso do GSS " + "\n";
                                    }
                                    else if (status_recebimento == 0x32)
                                    {
                                        msg = msg + "Ocorreu um Erro " + "\n";
                                    }
                                }
                            }
                            else
                            {
                                msg = msg + "Erro, O sinal Deve Ter Nível Maior Que 1, Tente Novamente ou Consulte o Manual Para Mais Informações " + "\n";
                            }

                        }
                    }
                }
            }
            // Set after every frame scanned, whether or not any shape matched, so a waiting sender
            // resumes on any reply.
            manualReset[1].Set();
        }

        public void parser2(byte[] data)
        {
            // Index 10 is the first byte after the fixed header matched by pattern2. A value
            // outside 0x30 to 0x35 leaves msg1 as it was, so the previous level is shown again.
            if (data[10] == 0x30)
            {
                msg1 = "Nível do Sinal: 0 ";
            }
            else if (data[10] == 0x31)
            {
                msg1 = "Nível do Sinal: 1 ";

            }
            else if (data[10] == 0x32)
            {
                msg1 = "Nível do Sinal: 2 ";
            }
            else if (data[10] == 0x33)
            {
                msg1 = "Nível do Sinal: 3 ";
            }
            else if (data[10] == 0x34)
            {
                msg1 = "Nível do Sinal: 4 ";
            }
            else if (data[10] == 0x35)
            {
                msg1 = "Nível do Sinal: 5 ";
            }

            // Display is handed to a new thread so the reading thread does not block on the UI.
            Thread _thread = new Thread(new ThreadStart(Thread_Segura));
            _thread.Start();

        }

        private void Thread_Segura()
        {
            // Waits 200 ms before showing msg1. Because this runs on its own thread,
            // InvokeRequired is normally true and the text goes through DefinirTexto on the UI
            // thread.
            Thread.Sleep(200);
            if(richTextBoxEvento.InvokeRequired)
            {
                SetTextCallback callback = new SetTextCallback(DefinirTexto);
                this.Invoke(callback, new object[] { msg1 });
            }
            else
            {
                richTextBoxEvento.Text = msg1;
            }
        }

        private delegate void SetTextCallback(string texto);

        /// <summary>
        /// Appends a line "[HH:mm:ss] - text" to the event box in coral, colouring the new range
        /// after appending as well as before. Its TextChanged handler then scrolls to the end.
        /// </summary>
        private void DefinirTexto(string texto)
        {
            Color cor = Color.Coral;

            int startIndex = richTextBoxEvento.Text.Length;
            string timeAnterior = string.Format("[{0}:{1}:{2}]", DateTime.Now.ToString("HH"), DateTime.Now.ToString("mm"), DateTime.Now.ToString("ss"));
            string EscreverNoBox = string.Format("{0} - {1}\n", timeAnterior, texto);

            richTextBoxEvento.SelectionColor = cor;
            richTextBoxEvento.AppendText(EscreverNoBox);
            richTextBoxEvento.Select(startIndex, EscreverNoBox.Length);
            richTextBoxEvento.SelectionColor = cor;
        }

        /// <summary>
        /// Runs on the UI thread from the send button. Sends the IMEI request, then the seven
        /// configuration bodies in order, each with the same steps: reset the event, write, wait,
        /// set progress (10 to 70), log msg with the step name, clear msg, pause 50 ms. Nothing is
        /// sent if the port is closed.
        /// </summary>
        public void configurar()
        {
            var comandos = new Commands();
            // While the sequence runs, data sending stays disabled; the dialog choice at the end
            // decides the final state of the buttons.
            this.buttonSendMessage.Enabled = true;
            this.buttonEnviarDado.Enabled = false;
            if (serialPort.IsOpen)
            {
                this.flag_reqIMEI = true;
                byte[] MensagemAT = Format_Message(comandos.requisitar_IMEI);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                // Waits up to 100 slices of 100 ms, 10 seconds, without DoEvents, so the form does
                // not repaint during this wait.
                for (int i = 0; i < 100; i++)
                {
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                // Cleared also when no reply came, so a later reply is not read as the IMEI.
                this.flag_reqIMEI = false;
                Application.DoEvents();
                // Invoke from the UI thread runs MsgLOG directly; the IMEI text parser added to
                // msg becomes the first log line of the run.
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { msg, "REPORT", "TX" });
                msg = "";
                Thread.Sleep(50);

                 MensagemAT = Format_Message(comandos.primeiro);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                 this.progressBarSetValue(this.progressBarSendMessage, 0);
                 // Up to 30 slices of 100 ms, 3 seconds, with DoEvents in each so the form stays
                 // responsive. A reply arriving after the wait ends is added to msg after it has
                 // been cleared and so appears in the next step's log entry.
                 for (int i = 0; i < 30; i++)
                 {
                     Application.DoEvents();
                     if (manualReset[1].WaitOne(100))
                     {
                         break;
                     }
                 }
                 this.progressBarSetValue(this.progressBarSendMessage, 10);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Primeiro Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                MensagemAT = Format_Message(comandos.segundo);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                for (int i = 0; i < 30; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 20);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Segundo Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                MensagemAT = Format_Message(comandos.terceiro);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                for (int i = 0; i < 30; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 30);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Terceiro Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                MensagemAT = Format_Message(comandos.quarto);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                for (int i = 0; i < 30; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 40);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Quarto Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                MensagemAT = Format_Message(comandos.quinto);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                for (int i = 0; i < 30; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 50);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Quinto Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                MensagemAT = Format_Message(comandos.sexto);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                // This step allows 300 slices, 30 seconds, instead of 3 seconds.
                for (int i = 0; i < 300; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 60);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Sexto Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                MensagemAT = Format_Message(comandos.setimo);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                for (int i = 0; i < 30; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 70);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Sétimo Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                // Modal; decisor is read after the dialog closes. 0 runs the whole configuration
                // again by calling configurar from inside itself; 1 enables data entry and
                // disables the send button; 2 saves the log, which sends another IMEI request,
                // then enables all three controls.
                popupconf.ShowDialog();
                if (popupconf.decisor == 0) //tentar dnv
                {
                    popupconf.decisor = 10;
                    configurar();
                }
                else if (popupconf.decisor == 1) // resetar
                {
                    popupconf.decisor = 10;
                    this.buttonEnviarDado.Enabled = true;
                    this.textBoxSendMessage.Enabled = true;
                    this.buttonSendMessage.Enabled = false;
                }
                else if (popupconf.decisor == 2)// salvar log
                {
                    popupconf.decisor = 10;
                    salvar_log();
                    this.buttonEnviarDado.Enabled = true;
                    this.textBoxSendMessage.Enabled = true;
                    this.buttonSendMessage.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Sends the user's text: a length command, the raw payload with a two-byte check, then the
        /// send command, with progress 80, 90 and 100. Text of four characters or fewer is refused
        /// with a message box before anything is written.
        /// </summary>
        public void enviar_msg(string teste_msg)
        {
            var comandos = new Commands();
            if (teste_msg.Length > 4)
            {
                // Builds the length command from the literal prefix plus the ASCII byte count; for
                // "hello" the count is 5. Characters outside ASCII are encoded as single bytes, so
                // the count equals the text length.
                comandos.oitavo = Encoding.ASCII.GetBytes("+SBDWB=" + Encoding.ASCII.GetByteCount(teste_msg));
                var MensagemAT = Format_Message(comandos.oitavo);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                // Up to 80 slices of 100 ms, 8 seconds, for each of the first two steps.
                for (int i = 0; i < 80; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 80);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Oitavo Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                var MensagemAT2 = Encoding.ASCII.GetBytes(teste_msg);
                Console.WriteLine("tamanhom da stringolas{0}", MensagemAT2.Length);
                // A 900-byte work buffer; the text box's 800-character limit keeps payload plus
                // two check bytes inside it before it is trimmed to size.
                comandos.nono = new byte[900];
                Array.Copy(MensagemAT2, comandos.nono, MensagemAT2.Length);
                // Check bytes are the sum of the payload bytes, high byte then low byte; only the
                // low 16 bits of the sum are sent. Example: "hello" sums to 532 = 0x0214, giving
                // 0x02 then 0x14.
                int checksum = MensagemAT2.Sum(b => (int)b);
                comandos.nono[MensagemAT2.Length] = (byte)(checksum >> 8);
                comandos.nono[MensagemAT2.Length + 1] = (byte)checksum;
                Array.Resize(ref comandos.nono, MensagemAT2.Length + 2);
                MensagemAT = comandos.nono;
                manualReset[1].Reset();
                // The payload is written raw, without Format_Message framing.
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                for (int i = 0; i < 80; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                this.progressBarSetValue(this.progressBarSendMessage, 90);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Nono Comando: " + msg, "REPORT", "TX" });
                Application.DoEvents();
                msg = "";
                Thread.Sleep(50);

                MensagemAT = Format_Message(comandos.decimo);
                manualReset[1].Reset();
                serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                // The send step allows 300 slices, 30 seconds.
                for (int i = 0; i < 300; i++)
                {
                    Application.DoEvents();
                    if (manualReset[1].WaitOne(100))
                    {
                        break;
                    }
                }
                Application.DoEvents();
                this.progressBarSetValue(this.progressBarSendMessage, 100);
                this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Décimo Comando: " + msg, "REPORT", "TX" });
                msg = "";
                Thread.Sleep(50);

                popupconf.ShowDialog();
                // 0 restarts the full configuration sequence, not just this send.
                if (popupconf.decisor == 0)
                {
                    popupconf.decisor = 10;
                    configurar();
                }
                else if (popupconf.decisor == 1)
                {
                    // Choosing 1 puts the progress bar back to 70, the value at the end of
                    // configuration.
                    this.progressBarSetValue(this.progressBarSendMessage, 70);
                    popupconf.decisor = 10;
                    this.buttonEnviarDado.Enabled = true;
                    this.textBoxSendMessage.Enabled = true;
                    this.buttonSendMessage.Enabled = false;
                }
                else if (popupconf.decisor == 2)
                {
                    popupconf.decisor = 10;
                    salvar_log();
                    this.buttonEnviarDado.Enabled = true;
                    this.textBoxSendMessage.Enabled = true;
                    this.buttonSendMessage.Enabled = true;
                }
            }
            else
            {
                MessageBox.Show("Insira um dado com pelo menos 5 caracteres", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same three steps as enviar_msg with a fixed payload, after first refreshing the IMEI;
        /// the IMEI reply text is cleared without being logged.
        /// </summary>
        public void enviar_msg_teste()
        {
            var comandos = new Commands();
            this.flag_reqIMEI = true;
            byte[] MensagemAT = Format_Message(comandos.requisitar_IMEI);
            manualReset[1].Reset();
            serialPort.Write(MensagemAT, 0, MensagemAT.Length);
            for (int i = 0; i < 100; i++)
            {
                if (manualReset[1].WaitOne(100))
                {
                    break;
                }
            }
            // Cleared also when no reply came, so a later reply is not read as the IMEI.
            this.flag_reqIMEI = false;
            Application.DoEvents();
            msg = "";
            Thread.Sleep(50);


            // Uses the length body exactly as declared in Commands.
            MensagemAT = Format_Message(comandos.oitavo);
            comandos.oitavo[7] = 5;
            manualReset[1].Reset();
            serialPort.Write(MensagemAT, 0, MensagemAT.Length);
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                if (manualReset[1].WaitOne(100))
                {
                    break;
                }
            }
            this.progressBarSetValue(this.progressBarSendMessage, 80);
            this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Oitavo Comando: " + msg, "REPORT", "TX" });
            Application.DoEvents();
            msg = "";
            Thread.Sleep(50);

            var MensagemAT2 = Encoding.ASCII.GetBytes("teste");
            comandos.nono = new byte[20];
            Array.Copy(MensagemAT2, comandos.nono, MensagemAT2.Length);
            // The two fixed check bytes match the rule in enviar_msg: "teste" sums to 549 =
            // 0x0225, giving 0x02 then 0x25.
            comandos.nono[MensagemAT2.Length] = 0x02;
            comandos.nono[MensagemAT2.Length + 1] = 0x25;
            Array.Resize(ref comandos.nono, MensagemAT2.Length + 2);
            MensagemAT = comandos.nono;
            manualReset[1].Reset();
            serialPort.Write(MensagemAT, 0, MensagemAT.Length);
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                if (manualReset[1].WaitOne(100))
                {
                    break;
                }
            }
            this.progressBarSetValue(this.progressBarSendMessage, 90);
            this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Nono Comando: " + msg, "REPORT", "TX" });
            Application.DoEvents();
            msg = "";
            Thread.Sleep(50);

            MensagemAT = Format_Message(comandos.decimo);
            manualReset[1].Reset();
            serialPort.Write(MensagemAT, 0, MensagemAT.Length);
            for (int i = 0; i < 300; i++)
            {
                Application.DoEvents();
                if (manualReset[1].WaitOne(100))
                {
                    break;
                }
            }
            Application.DoEvents();
            this.progressBarSetValue(this.progressBarSendMessage, 100);
            this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { "Décimo Comando: " + msg, "REPORT", "TX" });
            msg = "";
            Thread.Sleep(50);

            // Same dialog handling as enviar_msg.
            popupconf.ShowDialog();
            if (popupconf.decisor == 0)
            {
                popupconf.decisor = 10;
                configurar();
            }
            else if (popupconf.decisor == 1)
            {
                this.progressBarSetValue(this.progressBarSendMessage, 70);
                popupconf.decisor = 10;
                this.buttonEnviarDado.Enabled = true;
                this.textBoxSendMessage.Enabled = true;
                this.buttonSendMessage.Enabled = false;
            }
            else if (popupconf.decisor == 2)
            {
                popupconf.decisor = 10;
                salvar_log();
                this.buttonEnviarDado.Enabled = true;
                this.textBoxSendMessage.Enabled = true;
                this.buttonSendMessage.Enabled = true;
            }
        }




        
        public static string ByteArrayToString(byte[] ba)
        {
            // Uppercase hex with the separators removed; bytes 0x0D, 0x0A give "0D0A".
            return BitConverter.ToString(ba).Replace("-", "");
        }

        public static byte[] StringToByteArray(string hex)
        {
            // Converts each two-character pair at the even offsets back into one byte; "0D0A"
            // gives 0x0D, 0x0A.
            return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
        }


        /// <summary>
        /// Must run on the UI thread; the callers reach it through Invoke. The written line holds
        /// only the timestamp and msg, while type picks the colour: COMANDO blue, REPORT green,
        /// NACK red, anything else purple.
        /// </summary>
        public void MsgLOG(string msg, string type, string direction)
        {
            Color cor;

            int tam_ant_log = richTextBoxLOG.Text.Length;
            string timeAnterior = string.Format("[{1}:{2}:{3}]", direction, DateTime.Now.ToString("HH"), DateTime.Now.ToString("mm"), DateTime.Now.ToString("ss"));
            string EscreverNoBox = string.Format("{0} - {3}\n", timeAnterior, direction, type, msg);

            switch (type)
            {
                case "COMANDO":
                    cor = Color.Blue;
                    break;
                case "REPORT":
                    cor = Color.ForestGreen;
                    break;
                case "NACK":
                    cor = Color.Red;
                    break;
                default:
                    cor = Color.Purple;
                    break;
            }
            try
            {
                richTextBoxLOG.AppendText(EscreverNoBox);
                // Selects the text just appended so only the new line takes the colour; a failure
                // while colouring is ignored and the line stays.
                richTextBoxLOG.Select(tam_ant_log, EscreverNoBox.Length);
                richTextBoxLOG.SelectionColor = cor;
            }
            catch { };
            richTextBoxLOG.ScrollToCaret();
            // Pumps pending messages so the new line is drawn while a long sequence is still
            // running.
            Application.DoEvents();
        }

        private void buttonSerialConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // The button text doubles as the connection state set by deviceConnectionUI.
                switch (this.buttonSerialConnect.Text)
                {
                    case "Conectar":
                        {
                            // A new port object on each connect, configured from the two combo
                            // boxes with no parity, 8 data bits and one stop bit. Both combo boxes
                            // are drop-down lists, so the baud text is always one of the listed
                            // rates.
                            this.serialPort = new SerialPort();
                            this.serialPort.BaudRate = int.Parse(this.comboBoxBaudRate.Text);
                            this.serialPort.PortName = this.comboBoxSerialPort.Text;
                            this.serialPort.Parity = Parity.None;
                            this.serialPort.DataBits = 8;
                            this.serialPort.StopBits = StopBits.One;
                            this.serialPort.DataReceived += new SerialDataReceivedEventHandler(DataReceivedHandler);
                            this.serialPort.Open();
                            // Mono never raises DataReceived, so there a thread polls the port
                            // and hands what arrives to DataReceivedHandler until it is closed.
                            if (Type.GetType("Mono.Runtime") != null)
                            {
                                Thread _thread = new Thread(new ParameterizedThreadStart(Thread_LerSerial));
                                _thread.IsBackground = true;
                                _thread.Start(this.serialPort);
                            }

                            var comandos = new Commands();
                            // Any reply frame parser sees from here on marks the connection as
                            // working.
                            this.flag_reqIMEIopencom = true;
                            byte[] MensagemAT = Format_Message(comandos.requisitar_IMEI);
                            manualReset[1].Reset();
                            serialPort.Write(MensagemAT, 0, MensagemAT.Length);
                            // Allows up to 10 slices of 100 ms, one second, for the device to
                            // answer.
                            for (int i = 0; i < 10; i++)
                            {
                                if (manualReset[1].WaitOne(100))
                                {
                                    break;
                                }
                            }
                            Application.DoEvents();
                            msg = "";

                            // start_comunication is written by parser on the reading thread and
                            // read here after the wait.
                            if (start_comunication == true)
                            {
                                this.progressBarSetValue(this.progressBarConnect, this.progressBarConnect.Maximum);
                                this.deviceConnectionUI(true);
                            }
                            else
                            {
                                // Without a reply the port is closed and the flag cleared, so a
                                // late frame cannot mark this failed attempt as connected.
                                this.serialPort.Close();
                                this.flag_reqIMEIopencom = false;
                                MessageBox.Show("Falha ao Realizar Comunicação com o Equipamento", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }

                    case "Desconectar":
                        {
                            this.start_comunication = false;
                            this.deviceConnectionUI(false);
                            break;
                        }
                }
            }
            catch (Exception)
            {
                // Errors from parsing the baud text, opening the port or writing land here with
                // the same message as a missing reply.
                MessageBox.Show("Falha ao Realizar Comunicação com o Equipamento", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void comboBoxBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.flag_enableserialbutton = true;
        }

        private void comboBoxSerialPort_DropDown(object sender, EventArgs e)
        {
            // The list is refreshed each time it opens, so ports added after start-up appear.
            getSerialPorts(this.comboBoxSerialPort);
            if (this.flag_enableserialbutton == true)
            {
                this.buttonSerialConnect.Enabled = true;
            }
        }

        private void buttonSendMessage_Click(object sender, EventArgs e)
        {
            this.configurar();
            
        }
        

        private void buttonEnviarDado_Click(object sender, EventArgs e)
        {
            string teste_msg = "";
            // Only empty text is caught here; enviar_msg itself refuses anything shorter than five
            // characters.
            if (textBoxSendMessage.Text == "")
            {
                MessageBox.Show("Insira um dado", "Erro", MessageBoxButtons.OK);
            }

            else
            {
                teste_msg = this.textBoxSendMessage.Text;
                enviar_msg(teste_msg);
            }
        }

        /// <summary>
        /// Sends the signal-level request and logs whatever parser wrote to msg. Waits up to 10
        /// seconds without DoEvents.
        /// </summary>
        private void buttonSinal_Click(object sender, EventArgs e)
        {
            var comandos = new Commands();
            var MensagemAT = Format_Message(comandos.nivel_de_sinal);
            manualReset[1].Reset();
            serialPort.Write(MensagemAT, 0, MensagemAT.Length);
            for (int i = 0; i < 100; i++)
            {
                if (manualReset[1].WaitOne(100))
                {
                    break;
                }
            }
            Application.DoEvents();
            this.Invoke(new Delegate_MsgLOG(MsgLOG), new object[] { msg, "REPORT", "TX" });
            msg = "";
        }

        private void buttonEnviarTeste_Click(object sender, EventArgs e)
        {
            enviar_msg_teste();
        }

        private void buttonApagarLOG_Click(object sender, EventArgs e)
        {
            // Asks for confirmation; on Yes both boxes and numserie_msg are cleared.
            DialogResult result = MessageBox.Show("Deseja apagar o LOG?", "Atenção", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                this.numserie_msg = "";
                richTextBoxLOG.Clear();
                richTextBoxEvento.Clear();
            }
        }

        /// <summary>
        /// Asks for the IMEI again so the suggested file name carries a current value; if no reply
        /// comes in 10 seconds, the previous num_IMEI, possibly empty, is used.
        /// </summary>
        public void salvar_log()
        {
            var comandos = new Commands();
            this.flag_reqIMEI = true;
            byte[] MensagemAT = Format_Message(comandos.requisitar_IMEI);
            manualReset[1].Reset(); 
            serialPort.Write(MensagemAT, 0, MensagemAT.Length);
            for (int i = 0; i < 100; i++)
            {
                if (manualReset[1].WaitOne(100))
                {
                    break;
                }
            }
            // Cleared also when no reply came, so a later reply is not read as the IMEI.
            this.flag_reqIMEI = false;
            Application.DoEvents();
            msg = "";

            // Name pattern yyyyMMdd_HHmmss_LogTeste_IMEI_ followed by num_IMEI.
            string nomedoarquivo = string.Format("{0}{1}{2}_{3}{4}{5}_LogTeste_IMEI_{6}", DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"), DateTime.Now.ToString("dd"),
                                                    DateTime.Now.ToString("HH"), DateTime.Now.ToString("mm"), DateTime.Now.ToString("ss"), num_IMEI);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "*.txt";
            saveFileDialog.Filter = "txt files | *.txt";
            saveFileDialog.FileName = nomedoarquivo;
            try
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Saves as plain Unicode text, so the log colours are not kept.
                    this.richTextBoxLOG.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.UnicodePlainText);
                    MessageBox.Show("Arquivo Salvo Com Sucesso");
                }
                else
                {
                    // Cancelling the dialog also shows this message; exceptions while saving show
                    // "Falha".
                    MessageBox.Show("Não Foi Possível Salvar");
                }
            }
            catch
            {
                MessageBox.Show("Falha");
            }
        }

        private void buttonSalvarLOG_Click(object sender, EventArgs e)
        {
            salvar_log();
        }

        private void richTextBoxEvento_TextChanged(object sender, EventArgs e)
        {
            // Moves the caret to the end and scrolls, keeping the newest event line visible.
            richTextBoxEvento.SelectionStart = richTextBoxEvento.Text.Length;
            richTextBoxEvento.ScrollToCaret();
        }
    }
}
