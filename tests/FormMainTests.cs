/*
 * Drives Form_Main through its controls found by name: the port list is enabled only when the
 * constructor gets Ctrl, and with a pseudo-terminal meter attached its port gets listed,
 * connecting flips the button to 切断, and sent text reaches the receive box.
 */
using System.Windows.Forms;
using Xunit;
using トルクメータ_ツール;

namespace Tests
{
    public class FormMainTests
    {
        [Theory]
        [InlineData(Keys.Control, true)]
        [InlineData(Keys.None, false)]
        public void Port_selection_is_enabled_only_when_started_with_Ctrl(Keys keys, bool enabled)
        {
            using (var form = new Form_Main(keys))
            {
                Assert.Equal(enabled, form.Controls["cmb_Port"].Enabled);
            }
        }

        [Fact]
        public void A_new_port_is_listed_connected_and_what_the_meter_sends_shown()
        {
            using (var meter = new Meter())
            {
                using (var form = new Form_Main(Keys.Control))
                {
                    form.Show();
                    var cmb_Port = (ComboBox)form.Controls["cmb_Port"];
                    // PortChange arrives while Meter.Assert pumps window messages, for up to five
                    // seconds.
                    Meter.Assert(() => cmb_Port.Items.Contains(meter.Port));
                    cmb_Port.SelectedItem = meter.Port;
                    ((Button)form.Controls["btn_Connect"]).PerformClick();
                    Assert.Equal("切断", form.Controls["btn_Connect"].Text);
                    meter.Send("T=3.75\r\n");
                    // Exact equality holds because the box starts empty and each read is appended.
                    Meter.Assert(() => form.Controls["txt_Receive"].Text == "T=3.75\r\n");
                }
            }
        }
    }
}
