/*
 * Tests SerialPortEx alone, with no form, against a socat-backed meter: PortChange reports the
 * meter's port being attached and removed, Receive plus ReadExisting deliver the sent text,
 * CTSChange and CDChange follow the meter's lines file, and killing the device raises Abort and
 * closes the port.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Serial_Port;
using Xunit;

namespace Tests
{
    public class SerialPortExTests
    {
        [Fact]
        public void PortChange_reports_a_port_attached_then_removed()
        {
            using (var port = new SerialPortEx(new Container()))
            {
                var seen = new List<SerialPortEx.COMPORT>();
                port.PortChange += (s, e) => seen.AddRange(e.NewPort);
                // The meter is made after subscribing so the attach is seen, and outside using
                // since it is disposed mid-test.
                var meter = new Meter();
                Meter.Assert(() => seen.Exists(p => p.Name == meter.Port && p.Attach));
                meter.Dispose();
                Meter.Assert(() => seen.Exists(p => p.Name == meter.Port && !p.Attach));
            }
        }

        [Fact]
        public void Receive_is_raised_and_ReadExisting_returns_the_text()
        {
            using (var meter = new Meter())
            using (var port = new SerialPortEx(new Container()) { PortName = meter.Port })
            {
                string text = "";
                port.Receive += (s, e) => text += port.ReadExisting();
                port.Open();
                meter.Send("T=12.5\r\n");
                Meter.Assert(() => text == "T=12.5\r\n");
            }
        }

        [Fact]
        public void CTSChange_and_CDChange_follow_the_lines()
        {
            using (var meter = new Meter())
            using (var port = new SerialPortEx(new Container()) { PortName = meter.Port })
            {
                // Null tells "no event yet" apart from a line reported off.
                bool? cts = null, cd = null;
                port.CTSChange += (s, e) => cts = e.Flag;
                port.CDChange += (s, e) => cd = e.Flag;
                port.Open();
                // Meter points TTY_LINES at this file; per the assertions, naming both lines turns
                // them on and an empty file turns both off.
                File.WriteAllText(meter.Lines, "CTS CD");
                Meter.Assert(() => cts == true && cd == true);
                File.WriteAllText(meter.Lines, "");
                Meter.Assert(() => cts == false && cd == false);
            }
        }

        [Fact]
        public void Abort_is_raised_and_the_port_closed_when_the_device_goes()
        {
            using (var meter = new Meter())
            using (var port = new SerialPortEx(new Container()) { PortName = meter.Port })
            {
                string message = null;
                port.Abort += (s, e) => message = e.Message;
                port.Open();
                // Killing socat removes the port; the using block's later Dispose returns early
                // because socat has exited.
                meter.Dispose();
                Meter.Assert(() => message != null);
                Assert.Contains(meter.Port, message);
                Assert.False(port.IsOpen);
            }
        }
    }
}
