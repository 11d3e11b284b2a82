/*
 * Provides event argument types and a SerialPort subclass whose timer, started in the constructor,
 * polls every 100 ms. Each tick compares the current port names with the previous list and raises
 * PortChange with the differences. Then, only while the port is open, it checks that the port's
 * name is still present, whether data is waiting and whether CTS or CD changed. A vanished port or
 * an IOException closes the port and raises Abort. The ports, cts and cd fields carry the previous
 * tick's state.
 */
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
        public SerialPortEx.COMPORT[] NewPort;           //> 新しく検出された/切り離されたCOMポート情報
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
        public bool Flag;
    }

    public class CDEventArgs : EventArgs
    {
        public bool Flag;           //Carrier Detect Flag
    }

    #endregion

    /// <summary>
    /// Serial port that polls on the window's thread, with one timer, for ports attached or removed,
    /// received data, the CTS and CD lines and the loss of the open port, and raises an event for each.
    /// </summary>
    public class SerialPortEx : SerialPort
    {
        public class COMPORT
        {
            public string Name;         //> ポート名
            public bool Attach;         //> true:接続された false:切り離された
        }

        public event EventHandler<PortChangeEventArgs> PortChange;
        public event EventHandler<ReceiveEventArgs> Receive;
        public event EventHandler<CTSEventArgs> CTSChange;
        public event EventHandler<CDEventArgs> CDChange;
        public event EventHandler<AbortEventArgs> Abort;

        private Timer timer = new Timer();
        private string[] ports = new string[0];     //> 前回検出したポート
        private bool cts, cd;                       //> 前回の CTS, CD の状態

        public SerialPortEx(System.ComponentModel.IContainer container) : base(container)
        {
            container.Add(this);        //> Mono の SerialPort(IContainer) は登録しないため
            timer.Interval = 100;
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            //	ポートの接続・切り離しの検出
            string[] names = GetPortNames();
            var list = new System.Collections.Generic.List<COMPORT>();
            foreach (string name in names)
            {
                // On the first tick ports is empty, so every port present is reported as attached.
                if (Array.IndexOf(ports, name) < 0) list.Add(new COMPORT { Name = name, Attach = true });
            }
            foreach (string name in ports)
            {
                if (Array.IndexOf(names, name) < 0) list.Add(new COMPORT { Name = name, Attach = false });
            }
            ports = names;
            if (list.Count > 0 && PortChange != null) PortChange(this, new PortChangeEventArgs { NewPort = list.ToArray() });

            if (!IsOpen)
            {
                // Clearing the saved line states means that after a reopen, a line that is already
                // asserted raises its change event on the next tick.
                cts = cd = false;
                return;
            }

            //	オープン中のポートの監視
            string error = null;
            try
            {
                // An empty error marks a port that has disappeared; it still triggers Abort below,
                // with no detail appended.
                if (Array.IndexOf(names, PortName) < 0) error = "";
                else
                {
                    // Receive fires on every tick while unread bytes remain, so a handler that
                    // does not read gets called again 100 ms later.
                    if (BytesToRead > 0 && Receive != null) Receive(this, new ReceiveEventArgs());
                    if (CtsHolding != cts)
                    {
                        // The state differs from the saved one, so flipping the saved flag makes
                        // it equal to the current line state.
                        cts = !cts;
                        if (CTSChange != null) CTSChange(this, new CTSEventArgs { Flag = cts });
                    }
                    if (CDHolding != cd)
                    {
                        cd = !cd;
                        if (CDChange != null) CDChange(this, new CDEventArgs { Flag = cd });
                    }
                }
            }
            catch (System.IO.IOException ex)
            {
                error = "\n" + ex.Message;
            }
            if (error == null) return;

            // The port is closed before Abort is raised, so handlers see IsOpen as false.
            Close();
            if (Abort != null) Abort(this, new AbortEventArgs { Message = PortName + " との通信が切断されました．" + error });
        }

        protected override void Dispose(bool disposing)
        {
            // Stops the polling along with the port, so no Tick runs against a disposed object.
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
