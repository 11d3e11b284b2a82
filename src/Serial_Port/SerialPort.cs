using System;
using System.Security;
using System.Windows.Forms;
using Message_Box;
using System.IO.Ports;
using System.Management;


namespace Serial_Port
{
    #region --- Event引数 ---

    public class PortChangeEventArgs : EventArgs
    {
        /// <summary>
        /// One entry per port that appeared or was removed.
        /// </summary>
        public SerialPortEx.COMPORT[] NewPort;           //> 新しく検出された/切り離された(た)COMポート情報
    }

    public class AbortEventArgs : EventArgs
    {
        public string Message;
    }

    public class ReceiveEventArgs : EventArgs
    {
    }

    public class CTSEventArgs : EventArgs
    {
        /// <summary>
        /// The new state of the CTS line after the change.
        /// </summary>
        public bool Flag;
    }

    public class CDEventArgs : EventArgs
    {
        public bool Flag;           //Carrier Detect Flag
    }

    #endregion
}
