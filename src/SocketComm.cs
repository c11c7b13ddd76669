using System.Net.Sockets;
using System.Text;

namespace FirmUpdate
{
    /// <summary>
    /// SCPI connection to the instrument over its LAN socket port.
    /// </summary>
    public class SocketComm
    {
        public const int SCPI_PORT = 5025;
        private TcpClient m_tcpClient;
        private Socket m_socket;

        //connect to the instrument at an IP address or hostname
        public void OpenSocket(string strAddress)
        {
            m_tcpClient = new TcpClient();
            m_tcpClient.Connect(strAddress, SCPI_PORT);
            m_socket = m_tcpClient.Client;
            SetTimeout(10000);
        }

        public void SendSCPI(string strCommand)
        {
            m_socket.Send(Encoding.ASCII.GetBytes(strCommand + "\n"));
        }

        //reads one reply up to and including its "\n", and returns it followed by "\0"
        public string ReadResponse()
        {
            StringBuilder sbResponse = new StringBuilder();
            byte[] buffer = new byte[1];
            do
            {
                if (m_socket.Receive(buffer) == 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                sbResponse.Append((char)buffer[0]);
            } while (buffer[0] != '\n');
            return sbResponse.Append('\0').ToString();
        }

        public void SetTimeout(int iMilliseconds)
        {
            m_socket.ReceiveTimeout = iMilliseconds;
        }

        public void CloseSocket()
        {
            m_tcpClient.Close();
        }
    }
}
