// Stand-in for the satellite SBD modem, a device this machine lacks. socat joins this console
// program to a pseudo-terminal (stubs/with-modem.sh); it reads AT commands ending in CR on standard
// input and answers on standard output as FormST0's parser expects, CR LF around each line. Every
// answer is computed from its input and these settings: MODEM_IMEI (default 300234010000001, a
// made-up number), MODEM_SIGNAL (signal level 0 to 5, default 5) and MODEM_SEQUENCE (the first
// sequence number, default 0).
namespace ModemStandIn
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    internal static class Modem
    {
        private static Stream entrada = Console.OpenStandardInput();
        private static Stream saida = Console.OpenStandardOutput();

        private static void Main()
        {
            string imei = Environment.GetEnvironmentVariable("MODEM_IMEI") ?? "300234010000001";
            int nivel = int.Parse(Environment.GetEnvironmentVariable("MODEM_SIGNAL") ?? "5");
            int sequencia = int.Parse(Environment.GetEnvironmentVariable("MODEM_SEQUENCE") ?? "0");
            bool eco = true;
            byte[] mensagem = null;
            string comando;

            while ((comando = LerComando()) != null)
            {
                // The command line is echoed until ATE0 turns echo off, ATE0 itself included.
                string resposta = eco ? comando + "\r" : "";
                string[] linhas;
                int tamanho;

                if (comando == "AT&D0" || comando == "AT+SBDAREG=1" || comando == "AT+SBDMTA=1")
                {
                    linhas = new[] { "OK" };
                }
                else if (comando == "ATE0")
                {
                    eco = false;
                    linhas = new[] { "OK" };
                }
                else if (comando == "AT+CGSN")
                {
                    linhas = new[] { imei, "OK" };
                }
                else if (comando == "AT+CSQ")
                {
                    linhas = new[] { "+CSQ:" + nivel, "OK" };
                }
                else if (comando == "AT+CIER=1,1,0")
                {
                    linhas = new[] { "OK", "+CIEV:0," + nivel };
                }
                else if (comando == "AT+SBDREG")
                {
                    linhas = new[] { nivel > 0 ? "+SBDREG:2,0" : "+SBDREG:0,32", "OK" };
                }
                else if (comando == "AT+SBDD0")
                {
                    mensagem = null;
                    linhas = new[] { "0", "OK" };
                }
                else if (comando.StartsWith("AT+SBDWB=") && int.TryParse(comando.Substring(9), out tamanho)
                         && tamanho >= 1 && tamanho <= 340)
                {
                    Escrever(resposta, "READY");
                    resposta = "";
                    byte[] dados = LerBytes(tamanho + 2);
                    byte[] texto = dados.Take(tamanho).ToArray();
                    int soma = texto.Sum(b => (int)b);
                    bool confere = dados[tamanho] == (byte)(soma >> 8) && dados[tamanho + 1] == (byte)soma;
                    mensagem = confere ? texto : null;
                    linhas = new[] { confere ? "0" : "2", "OK" };
                }
                else if (comando.StartsWith("AT+SBDWB="))
                {
                    linhas = new[] { "3", "OK" };
                }
                else if (comando == "AT+SBDIX")
                {
                    // With no signal the session fails (status 32) and the number stays.
                    int estado = 32;
                    if (nivel > 0)
                    {
                        estado = 0;
                        if (mensagem != null)
                        {
                            sequencia++;
                        }
                    }

                    linhas = new[] { "+SBDIX: " + estado + ", " + sequencia + ", 0, 0, 0, 0", "OK" };
                }
                else
                {
                    linhas = new[] { "ERROR" };
                }

                Escrever(resposta, linhas);
            }
        }

        /// <summary>
        /// Reads up to the next CR; line feeds are skipped. Returns null at the end of input.
        /// </summary>
        private static string LerComando()
        {
            var comando = new StringBuilder();
            int lido;
            while ((lido = entrada.ReadByte()) != '\r')
            {
                if (lido == -1)
                {
                    return null;
                }

                if (lido != '\n')
                {
                    comando.Append((char)lido);
                }
            }

            return comando.ToString();
        }

        private static byte[] LerBytes(int quantidade)
        {
            byte[] dados = new byte[quantidade];
            for (int i = 0; i < quantidade; i++)
            {
                int lido = entrada.ReadByte();
                if (lido == -1)
                {
                    Environment.Exit(0);
                }

                dados[i] = (byte)lido;
            }

            return dados;
        }

        /// <summary>
        /// Writes the echo and each line framed by CR LF in one write, so a reply arrives whole.
        /// </summary>
        private static void Escrever(string eco, params string[] linhas)
        {
            byte[] dados = Encoding.ASCII.GetBytes(eco + string.Concat(linhas.Select(l => "\r\n" + l + "\r\n")));
            saida.Write(dados, 0, dados.Length);
            saida.Flush();
        }
    }
}
