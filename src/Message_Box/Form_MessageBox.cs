/*
 * Shows a custom message box: a Display overload sets the button captions, icon and message text,
 * sizes the form around them, and shows it either modally or modelessly. A button click maps the
 * pressed button's caption to a DialogResult, stores it in rtn and closes the form. Display
 * returns rtn once ShowDialog comes back. The shorter overloads pick a button set and a default
 * button, then forward to the full overload. Tab characters in the message become spaces on
 * four-column stops before display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Message_Box
{
    public class Form_MessageBox : Form
    {
        private Form form_Main;
        /// <summary>
        /// Padding source for tab expansion; only its first four characters are ever taken, since
        /// each pad is between 1 and 4 spaces.
        /// </summary>
        private string spaces = "                ";
        /// <summary>
        /// Result of the last button click; btn_No_Click sets it and Display returns it once a
        /// modal showing ends.
        /// </summary>
        private DialogResult rtn;

        public Form_MessageBox()
        {
            InitializeComponent();
        }

        public DialogResult Display(
            string msg,
            string title,
            MessageIcon icon,
            DispStyle style,
            BoxButton button,
            Default_Button default_button
        )
        {
            int space,n;
            string line;
            string[] msgs;
            string r_msg, s;

            rtn = DialogResult.None;		//	前回の選択を残さない
            //	オーナーフォーム格納
            form_Main = this.Owner;
            this.Text = title;		//	表題設定

            //	○ ボタン表示設定 ○
            switch (button)
            {
                // btn_No1 is the rightmost button, so each set fills from the right: OK alone; No
                // or Cancel on the right; with three buttons, Cancel, No and Yes from right to
                // left.
                case BoxButton.OK:
                    btn_No1.Text = "OK";
                    btn_No2.Visible = false;
                    btn_No3.Visible = false;
                    break;
                case BoxButton.YesNo:
                    btn_No1.Text = "いいえ";
                    btn_No2.Text = "はい";
                    btn_No2.Visible = true;
                    btn_No3.Visible = false;
                    break;
                case BoxButton.OKCancel:
                    btn_No1.Text = "Cancel";
                    btn_No2.Text = "OK";
                    btn_No2.Visible = true;
                    btn_No3.Visible = false;
                    break;
                // Any other BoxButton value gets all three buttons.
                default:
                    btn_No1.Text = "Cancel";
                    btn_No2.Text = "いいえ";
                    btn_No2.Visible = true;
                    btn_No3.Text = "はい";
                    btn_No3.Visible = true;
                    break;
            }

            //	アイコン表示
            switch (icon)
            {
                case MessageIcon.Stop:		//	中止
                    pic_Icon.Image = SystemIcons.Error.ToBitmap();		//	× Xアイコン ×
                    break;
                case MessageIcon.Information:		//	情報
                    pic_Icon.Image = SystemIcons.Information.ToBitmap();	//	× iアイコン ×
                    break;
                case MessageIcon.Exclamation:		//	警告
                    pic_Icon.Image = SystemIcons.Exclamation.ToBitmap();	//	× ! アイコン ×
                    break;
                case MessageIcon.Question:		//	質問
                    pic_Icon.Image = SystemIcons.Question.ToBitmap();		//	× ? アイコン ×

                    // The default_button choice is applied only under the Question icon; for the
                    // other icons no button is selected here.
                    switch (default_button)
                    {
                        case Default_Button.First:
                            btn_No1.Select();		//	1番目のコントロールを選択
                            break;
                        case Default_Button.Second:
                            btn_No2.Select();		//	2番目のコントロールを選択
                            break;
                        default:
                            btn_No3.Select();		//	3番目のコントロールを選択
                            break;
                    }

                    break;
            }

            //	メッセージ表示
            r_msg = "";
            // A null msg throws here. An empty msg still yields one empty line, so r_msg always
            // ends with at least one newline for the trim below.
            msgs = msg.Split('\n');
            foreach (string m in msgs)
            {
                space = m.IndexOf("\t", 0);	//	\t の位置

                if (space < 0)		//	\t がなければ
                {
                    // The {0:0} format leaves a string unchanged, so a line without tabs is copied
                    // as is, plus a newline.
                    r_msg += string.Format("{0:0}\n", m);	//	表示メッセージ作成
                }
                else
                {
                    line = m;
                    // Each pass consumes the text up to and including the next tab and pads to the
                    // following four-column stop; text after the last tab is appended by the break
                    // below.
                    while (line != "")
                    {

                        space = line.IndexOf("\t", 0);	//	\t の位置
                        if (space < 0)		//	\t がなければ抜ける
                        {
                            r_msg += line;
                            break;
                        }

                        if (space == 0)		//	最初の文字が \t なら
                        {
                            r_msg += spaces.Substring(0, 4);	//	半角スペースで4文字分
                            line = line.Substring(1);	//	行の文字列をずらす
                        }
                        else
                        {
                            //	これ以降は文字の配置補正のため
                            s = line.Substring(0, space);
                            // The byte count in Encoding.Default stands in for display width, so a
                            // character that encodes to two bytes counts as two columns.
                            byte[] s_byte = System.Text.Encoding.Default.GetBytes(s);
                            r_msg += s;

                            // Pads to the next multiple of four. For 2 bytes, n = (0+1)*4-2 = 2
                            // spaces; for 4 bytes, n = 2*4-4 = 4, so a segment that already ends
                            // on a stop gets a full four-space tab.
                            n = (s_byte.Length / 4) + 1;
                            n = n * 4 - s_byte.Length;
                            r_msg += spaces.Substring(0, n);
                            line = line.Substring(space + 1);		//	行の文字列をずらす
                        }
                    }

                    r_msg += "\n";
                }
            }

            // Drops the newline added after the final line.
            lbl_Message.Text = r_msg.Substring(0, r_msg.Length - 1);
            // The label is AutoSize, so its size already follows the new text; the form stays wide
            // enough for the leftmost button shown, with the same margin as on the right.
            Button btn_Left = (button == BoxButton.OK) ? btn_No1 : (button == BoxButton.YesNo || button == BoxButton.OKCancel) ? btn_No2 : btn_No3;
            // With the designer layout, ClientSize.Width - btn_No1.Right is 550 - 535 = 15, so the
            // second term keeps about 15 pixels to the left of the leftmost visible button as
            // well.
            this.Width = Math.Max(lbl_Message.Width + 120, this.Width - btn_Left.Left + this.ClientSize.Width - btn_No1.Right);

            // A 20-pixel label gives 140 < 145, so the height stays at the 145 minimum; a 40-pixel
            // label gives 160 and a height of 180.
            if (lbl_Message.Height + 120 < 145)
            {
                this.Height = 145;
            }
            else
            {
                this.Height = lbl_Message.Height + 140;
            }

            //	メッセージ表示
            if (style == DispStyle.shutter)
            {
                // Blocks until a button click closes the form, so rtn holds that click's result
                // when returned.
                ShowDialog();			//	モーダル表示	
            }
            else
            {
                // Show returns at once, so Display returns the None set above, and a later click
                // only updates rtn.
                this.Show();			//	モードレス表示	
            }

            return rtn;
        }

        /// <summary>
        /// Chooses a default button when none is given: Second for the Question icon; otherwise
        /// First for OK, Second for YesNo and Third for the rest. It then forwards to the full
        /// overload.
        /// </summary>
        public DialogResult Display(
            string msg,
            string title,
            MessageIcon icon,
            DispStyle style,
            BoxButton button
        )
        {
            Default_Button d;

            //	デフォルトボタンの指定
            if (icon == MessageIcon.Question)
            {
                d = Default_Button.Second;		//	質問の場合は2番目
            }
            else
            {
                switch (button)
                {
                    case BoxButton.OK:
                        d = Default_Button.First;
                        break;
                    case BoxButton.YesNo:
                        d = Default_Button.Second;
                        break;
                    default:
                        d = Default_Button.Third;
                        break;
                }
            }
            return Display(msg, title, icon, style, button, d);
        }

        /// <summary>
        /// A single OK button, with the first button as default.
        /// </summary>
        public DialogResult Display(
            string msg,
            string title,
            MessageIcon icon,
            DispStyle style
        )
        {
            Default_Button d = Default_Button.First;	//	デフォルトボタンは1番目
            BoxButton button = BoxButton.OK;			//	ボタンはOK固定
            return Display(msg, title, icon, style, button, d);
        }

        //	フォームが呼び出されたとき
        private void Form_MessageBox_Load(object sender, EventArgs e)
        {
            // A form shown without an Owner closes as soon as it loads, so callers must set Owner
            // before calling Display.
            if (this.Owner != null)
            {
                form_Main = this.Owner;		//	オーナーフォームのポインタ
                return;
            }
            Close();
        }

        //	ボタンが押されたとき
        private void btn_No_Click(object sender, EventArgs e)
        {
            // The result comes from the pressed button's caption, so these literals must match the
            // captions Display assigns; an unlisted caption leaves rtn unchanged.
            switch (((Button)sender).Text)
            {
                case "はい": rtn = DialogResult.Yes; break;
                case "いいえ": rtn = DialogResult.No; break;
                case "OK": rtn = DialogResult.OK; break;
                case "Cancel": rtn = DialogResult.Cancel; break;
            }

            // Closing ends a modal ShowDialog, which lets Display return rtn.
            Close();


        }

        #region フォーム、コンポーネントを使用する場合！
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Message = new System.Windows.Forms.Label();
            this.btn_No1 = new System.Windows.Forms.Button();
            this.pic_Icon = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_No2 = new System.Windows.Forms.Button();
            this.btn_No3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Icon)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Message
            // 
            this.lbl_Message.AutoSize = true;
            this.lbl_Message.BackColor = System.Drawing.Color.White;
            this.lbl_Message.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Message.Location = new System.Drawing.Point(63, 13);
            this.lbl_Message.Name = "lbl_Message";
            this.lbl_Message.Size = new System.Drawing.Size(47, 20);
            this.lbl_Message.TabIndex = 0;
            this.lbl_Message.Text = "label1";
            // 
            // btn_No1
            // 
            this.btn_No1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_No1.Location = new System.Drawing.Point(463, 101);
            this.btn_No1.Name = "btn_No1";
            this.btn_No1.Size = new System.Drawing.Size(72, 33);
            this.btn_No1.TabIndex = 1;
            this.btn_No1.Text = "OK";
            this.btn_No1.UseVisualStyleBackColor = true;
            this.btn_No1.Click += new System.EventHandler(this.btn_No_Click);
            // 
            // pic_Icon
            // 
            this.pic_Icon.Location = new System.Drawing.Point(15, 13);
            this.pic_Icon.Name = "pic_Icon";
            this.pic_Icon.Size = new System.Drawing.Size(36, 36);
            this.pic_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_Icon.TabIndex = 2;
            this.pic_Icon.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pic_Icon);
            this.panel1.Controls.Add(this.lbl_Message);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(550, 91);
            this.panel1.TabIndex = 3;
            // 
            // btn_No2
            // 
            this.btn_No2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_No2.Location = new System.Drawing.Point(373, 101);
            this.btn_No2.Name = "btn_No2";
            this.btn_No2.Size = new System.Drawing.Size(72, 33);
            this.btn_No2.TabIndex = 5;
            this.btn_No2.Text = "はい";
            this.btn_No2.UseVisualStyleBackColor = true;
            this.btn_No2.Click += new System.EventHandler(this.btn_No_Click);
            // 
            // btn_No3
            // 
            this.btn_No3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_No3.Location = new System.Drawing.Point(281, 101);
            this.btn_No3.Name = "btn_No3";
            this.btn_No3.Size = new System.Drawing.Size(72, 33);
            this.btn_No3.TabIndex = 6;
            this.btn_No3.Text = "はい";
            this.btn_No3.UseVisualStyleBackColor = true;
            this.btn_No3.Click += new System.EventHandler(this.btn_No_Click);
            // 
            // Form_MessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 141);
            this.Controls.Add(this.btn_No3);
            this.Controls.Add(this.btn_No2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_No1);
            this.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_MessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Form_Alarm";
            this.Load += new System.EventHandler(this.Form_MessageBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Icon)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}

        #endregion
        #endregion

        private System.Windows.Forms.Label lbl_Message;
        /// <summary>
        /// btn_No1, btn_No2 and btn_No3 sit right to left and are anchored bottom-right, so they
        /// follow the form's edge when Display resizes it.
        /// </summary>
        private System.Windows.Forms.Button btn_No1;
        private System.Windows.Forms.PictureBox pic_Icon;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_No2;
        private System.Windows.Forms.Button btn_No3;
    }
}
