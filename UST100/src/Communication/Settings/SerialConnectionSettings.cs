namespace UST100.Communication.Settings
{
    /// <summary>
    /// Line settings of one serial port as SerialCommunication puts them into the Win32 DCB.
    /// Defaults: 38400 baud, 8 data bits, no parity, one stop bit, no flow control, DTR on, the
    /// driver's queue sizes (0).
    /// </summary>
    public class SerialConnectionSettings
    {
        private string portName = "";
        private int baudRate = 38400;
        private SerialCommunicationBase.Parity parity = SerialCommunicationBase.Parity.NONE;
        private SerialCommunicationBase.DataBits dataBits = SerialCommunicationBase.DataBits.EIGHT;
        private SerialCommunicationBase.StopBits stopBits = SerialCommunicationBase.StopBits.ONE;
        private bool txFlowCTS = false;
        private bool txFlowDSR = false;
        private bool txFlowX = false;
        private bool txWhenRxXoff = false;
        private bool rxGateDSR = false;
        private bool rxFlowX = false;
        private SerialCommunicationBase.HSOutput rts = SerialCommunicationBase.HSOutput.none;
        private SerialCommunicationBase.HSOutput dtr = SerialCommunicationBase.HSOutput.online;
        private int rxQueue = 0;
        private int txQueue = 0;
        private char xonChar = (char)0x11;
        private char xoffChar = (char)0x13;

        public SerialConnectionSettings() { }

        public SerialConnectionSettings(string portName, int baudRate, SerialCommunicationBase.Parity parity)
        {
            this.portName = portName;
            this.baudRate = baudRate;
            this.parity = parity;
        }

        public string PortName
        {
            get { return portName; }
            set { portName = value; }
        }

        public int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        public SerialCommunicationBase.Parity Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        public SerialCommunicationBase.DataBits DataBits
        {
            get { return dataBits; }
            set { dataBits = value; }
        }

        public SerialCommunicationBase.StopBits StopBits
        {
            get { return stopBits; }
            set { stopBits = value; }
        }

        public bool TxFlowCTS
        {
            get { return txFlowCTS; }
            set { txFlowCTS = value; }
        }

        public bool TxFlowDSR
        {
            get { return txFlowDSR; }
            set { txFlowDSR = value; }
        }

        public bool TxFlowX
        {
            get { return txFlowX; }
            set { txFlowX = value; }
        }

        public bool TxWhenRxXoff
        {
            get { return txWhenRxXoff; }
            set { txWhenRxXoff = value; }
        }

        public bool RxGateDSR
        {
            get { return rxGateDSR; }
            set { rxGateDSR = value; }
        }

        public bool RxFlowX
        {
            get { return rxFlowX; }
            set { rxFlowX = value; }
        }

        public SerialCommunicationBase.HSOutput RTS
        {
            get { return rts; }
            set { rts = value; }
        }

        public SerialCommunicationBase.HSOutput DTR
        {
            get { return dtr; }
            set { dtr = value; }
        }

        public int RxQueue
        {
            get { return rxQueue; }
            set { rxQueue = value; }
        }

        public int TxQueue
        {
            get { return txQueue; }
            set { txQueue = value; }
        }

        public char XonChar
        {
            get { return xonChar; }
            set { xonChar = value; }
        }

        public char XoffChar
        {
            get { return xoffChar; }
            set { xoffChar = value; }
        }
    }
}
