using System.IO.Ports;
using System.Linq;
using System.Text;

namespace Evtavo.Platform.DAL.Player.Access.RadioFrequency
{
    /// <summary>
    /// Sends the RF remote's commands to the radio transmitter on a serial port (9600 baud, 8N1),
    /// addressed to the terminals of GroupID. The port (_serialPortName, else the first one found)
    /// is opened at the first command and kept open. A frame is 0xAA, command, packet index, the
    /// group ID and the value (each ASCII, led by its length), the low byte of the sum of the bytes
    /// before it, 0x55. A failed send throws.
    /// </summary>
    public class RadioFrequencyManager
    {
        private const byte KILL_SCREEN = 1;
        private const byte NORMAL_SCREEN = 2;
        private const byte RESUME = 3;
        private const byte STOP = 4;
        private const byte PAUSE = 5;
        private const byte PLAY = 6;
        private const byte BRIGHTNESS = 7;

        public string GroupID { get; set; }

        public string _serialPortName;

        public SerialPort SerialPort { get; private set; }

        public bool IsHasSerialPort()
        {
            return SerialPort.GetPortNames().Length > 0;
        }

        public void CloseSerialPort()
        {
            if (SerialPort != null)
            {
                SerialPort.Close();
                SerialPort.Dispose();
                SerialPort = null;
            }
        }

        /// <summary>
        /// Opens _serialPortName now (the remote's Open button), so a missing or busy port fails at
        /// once; the commands then send on it.
        /// </summary>
        public void OpenSerialPort()
        {
            Open(_serialPortName);
        }

        private void Open(string portName)
        {
            CloseSerialPort();
            SerialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            SerialPort.Open();
        }

        public void sendKillScreen(int orderIndex) => Send(KILL_SCREEN, orderIndex, "");

        public void sendNormalScreen(int orderIndex) => Send(NORMAL_SCREEN, orderIndex, "");

        public void sendResume(int orderIndex) => Send(RESUME, orderIndex, "");

        public void sendStop(int orderIndex) => Send(STOP, orderIndex, "");

        public void sendPause(int orderIndex) => Send(PAUSE, orderIndex, "");

        public void sendPlay(string name, int orderIndex) => Send(PLAY, orderIndex, name);

        public void sendBrightness(int brightness, int orderIndex) => Send(BRIGHTNESS, orderIndex, brightness.ToString());

        private void Send(byte command, int orderIndex, string value)
        {
            string portName = _serialPortName ?? SerialPort.GetPortNames().FirstOrDefault();
            if (SerialPort == null || !SerialPort.IsOpen || SerialPort.PortName != portName)
            {
                Open(portName);
            }
            byte[] group = Encoding.ASCII.GetBytes(GroupID ?? "");
            byte[] data = Encoding.ASCII.GetBytes(value);
            var frame = new byte[] { 0xAA, command, (byte)orderIndex, (byte)group.Length }
                .Concat(group).Concat(new[] { (byte)data.Length }).Concat(data).ToList();
            frame.Add((byte)frame.Sum(b => b));
            frame.Add(0x55);
            SerialPort.Write(frame.ToArray(), 0, frame.Count);
        }
    }
}
