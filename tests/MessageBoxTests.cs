/*
 * Exercises Form_MessageBox: a modal YesNo box returns Yes when はい is clicked, each BoxButton
 * shows the right captions inside the box, tabs expand to four-column stops, and a box with no
 * owner returns None at once.
 */
using System.Windows.Forms;
using Message_Box;
using Xunit;

namespace Tests
{
    public class MessageBoxTests
    {
        static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void Yes_pressed_returns_Yes()
        {
            using (var owner = new Form())
            using (var box = new Form_MessageBox { Owner = owner })
            using (var timer = new Timer { Interval = 50 })
            {
                // Display in shutter style blocks, so this timer, ticking on the message loop it
                // runs, clicks the visible はい button about 50 ms later.
                timer.Tick += (s, e) =>
                {
                    foreach (Control c in box.Controls)
                    {
                        if (c is Button && c.Visible && c.Text == "はい") ((Button)c).PerformClick();
                    }
                };
                timer.Start();
                Assert.Equal(DialogResult.Yes, box.Display("保存しますか?", "確認", MessageIcon.Question, DispStyle.shutter, BoxButton.YesNo));
            }
        }

        [Theory]
        [InlineData(BoxButton.OK, "OK", null, null)]
        [InlineData(BoxButton.YesNo, "いいえ", "はい", null)]
        [InlineData(BoxButton.OKCancel, "Cancel", "OK", null)]
        [InlineData(BoxButton.YesNoCancel, "Cancel", "いいえ", "はい")]
        public void Buttons_show_with_their_captions(BoxButton button, string no1, string no2, string no3)
        {
            using (var owner = new Form())
            using (var box = new Form_MessageBox { Owner = owner })
            {
                box.Display("msg", "title", MessageIcon.Information, DispStyle.through, button);
                // captions[i] is expected on btn_No(i+1), so for YesNo いいえ is on btn_No1 and はい on
                // btn_No2; null means that button must be hidden.
                string[] captions = { no1, no2, no3 };
                for (int i = 0; i < 3; i++)
                {
                    Control btn = Find(box, "btn_No" + (i + 1));
                    Assert.Equal(captions[i] != null, btn.Visible);
                    if (captions[i] == null) continue;
                    Assert.Equal(captions[i], btn.Text);
                    Assert.InRange(btn.Left, 0, box.ClientSize.Width - btn.Width);
                }
            }
        }

        [Fact]
        public void Tab_pads_to_the_next_multiple_of_four_columns()
        {
            using (var owner = new Form())
            using (var box = new Form_MessageBox { Owner = owner })
            {
                box.Display("\tab\tabcd\tx\nend", "title", MessageIcon.Exclamation, DispStyle.through);
                // Tab stops every four columns: col 0 pads 4, "ab" ends at 6 and pads 2, "abcd"
                // ends at 12 and pads 4, and the newline restarts counting for "end".
                Assert.Equal("    ab  abcd    x\nend", Find(box, "lbl_Message").Text);
            }
        }

        [Fact]
        public void Without_owner_closes_at_once_and_returns_None()
        {
            using (var box = new Form_MessageBox())
            {
                // No Owner is the only difference from the other tests.
                Assert.Equal(DialogResult.None, box.Display("msg", "title", MessageIcon.Stop, DispStyle.shutter));
            }
        }
    }
}
