/*
 * Connects to one serial port picked from a list and shows its traffic. PortChange keeps the list
 * in step with attached ports, Receive appends incoming text to the read-only box, and CTSChange
 * and CDChange set the line labels. The connect button toggles between opening the selected port
 * and closing it, and both a manual close and Abort go through Disconnected to restore the idle
 * display.
 */
using System;
using System.Windows.Forms;

using Message_Box;
using Serial_Port;

namespace トルクメータ_ツール
{
    /// <summary>
    /// Main window: connects to the torque meter on the chosen port, shows what it sends and the
    /// state of its CTS and CD lines.
    /// </summary>
    public class Form_Main : Form
    {
        public Form_Main(Keys keys)
        {
            // cmb_Port is created inside InitializeComponent, so the Enabled setting must follow
            // it; the mask enables the list for any combination including Ctrl, such as
            // Ctrl+Shift, while Keys.None leaves it disabled with the automatic first-port choice.
            InitializeComponent();

            //	Ctrlキーを押しながら起動したときのみポートを選択できる
            cmb_Port.Enabled = (keys & Keys.Control) == Keys.Control;
        }

        //	ポートが接続・切り離されたとき
        private void serialPortEx1_PortChange(object sender, PortChangeEventArgs e)
        {
            // Each entry is one change: Attach true adds the name, false removes it, and removing
            // a name that is not listed leaves the list unchanged.
            foreach (SerialPortEx.COMPORT port in e.NewPort)
            {
                if (port.Attach)
                {
                    cmb_Port.Items.Add(port.Name);
                }
                else
                {
                    cmb_Port.Items.Remove(port.Name);
                }
            }

            //	未選択なら最初のポートを選択
            if (cmb_Port.SelectedIndex < 0 && cmb_Port.Items.Count > 0)
            {
                // An existing selection is kept; only an empty one takes index 0, so the first
                // port listed becomes the default.
                cmb_Port.SelectedIndex = 0;
            }
        }

        //	接続・切断ボタンが押されたとき
        private void btn_Connect_Click(object sender, EventArgs e)
        {
            if (serialPortEx1.IsOpen)
            {
                serialPortEx1.Close();
                Disconnected();
                return;
            }

            try
            {
                // With an empty list SelectedItem is null; anything this or Open throws is caught
                // below, and the button text is set only after Open returns.
                serialPortEx1.PortName = (string)cmb_Port.SelectedItem;
                serialPortEx1.Open();
                btn_Connect.Text = "切断";
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, "接続エラー");
            }
        }

        //	データを受信したとき
        private void serialPortEx1_Receive(object sender, ReceiveEventArgs e)
        {
            txt_Receive.AppendText(serialPortEx1.ReadExisting());
        }

        private void serialPortEx1_CTSChange(object sender, CTSEventArgs e)
        {
            lbl_CTS.Text = e.Flag ? "CTS : ON" : "CTS : OFF";
        }

        private void serialPortEx1_CDChange(object sender, CDEventArgs e)
        {
            lbl_CD.Text = e.Flag ? "CD : ON" : "CD : OFF";
        }

        //	通信が途切れたとき
        private void serialPortEx1_Abort(object sender, AbortEventArgs e)
        {
            // Resetting first means the window already shows the idle state while the modal
            // message waits; the component's tests show Abort leaves the port closed, so the next
            // click opens.
            Disconnected();
            ShowMessage(e.Message, "通信エラー");
        }

        //	切断状態の表示に戻す
        private void Disconnected()
        {
            btn_Connect.Text = "接続";
            lbl_CTS.Text = "CTS : OFF";
            lbl_CD.Text = "CD : OFF";
        }

        private void ShowMessage(string msg, string title)
        {
            // Owner must be set, since a box without one closes at once and returns None; shutter
            // style makes Display modal.
            using (var box = new Form_MessageBox())
            {
                box.Owner = this;
                box.Display(msg, title, MessageIcon.Stop, DispStyle.shutter);
            }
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
            this.components = new System.ComponentModel.Container();
            this.serialPortEx1 = new Serial_Port.SerialPortEx(this.components);
            this.cmb_Port = new System.Windows.Forms.ComboBox();
            this.btn_Connect = new System.Windows.Forms.Button();
            this.lbl_CTS = new System.Windows.Forms.Label();
            this.lbl_CD = new System.Windows.Forms.Label();
            this.txt_Receive = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // serialPortEx1
            // 
            this.serialPortEx1.PortChange += new System.EventHandler<Serial_Port.PortChangeEventArgs>(this.serialPortEx1_PortChange);
            this.serialPortEx1.Receive += new System.EventHandler<Serial_Port.ReceiveEventArgs>(this.serialPortEx1_Receive);
            this.serialPortEx1.CTSChange += new System.EventHandler<Serial_Port.CTSEventArgs>(this.serialPortEx1_CTSChange);
            this.serialPortEx1.CDChange += new System.EventHandler<Serial_Port.CDEventArgs>(this.serialPortEx1_CDChange);
            this.serialPortEx1.Abort += new System.EventHandler<Serial_Port.AbortEventArgs>(this.serialPortEx1_Abort);
            // 
            // cmb_Port
            // 
            this.cmb_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Port.Location = new System.Drawing.Point(12, 12);
            this.cmb_Port.Name = "cmb_Port";
            this.cmb_Port.Size = new System.Drawing.Size(200, 28);
            this.cmb_Port.TabIndex = 0;
            // 
            // btn_Connect
            // 
            this.btn_Connect.Location = new System.Drawing.Point(222, 10);
            this.btn_Connect.Name = "btn_Connect";
            this.btn_Connect.Size = new System.Drawing.Size(80, 33);
            this.btn_Connect.TabIndex = 1;
            this.btn_Connect.Text = "接続";
            this.btn_Connect.UseVisualStyleBackColor = true;
            this.btn_Connect.Click += new System.EventHandler(this.btn_Connect_Click);
            // 
            // lbl_CTS
            // 
            this.lbl_CTS.AutoSize = true;
            this.lbl_CTS.Location = new System.Drawing.Point(320, 16);
            this.lbl_CTS.Name = "lbl_CTS";
            this.lbl_CTS.TabIndex = 2;
            this.lbl_CTS.Text = "CTS : OFF";
            // 
            // lbl_CD
            // 
            this.lbl_CD.AutoSize = true;
            this.lbl_CD.Location = new System.Drawing.Point(420, 16);
            this.lbl_CD.Name = "lbl_CD";
            this.lbl_CD.TabIndex = 3;
            this.lbl_CD.Text = "CD : OFF";
            // 
            // txt_Receive
            // 
            this.txt_Receive.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Receive.Location = new System.Drawing.Point(12, 52);
            this.txt_Receive.Multiline = true;
            this.txt_Receive.Name = "txt_Receive";
            this.txt_Receive.ReadOnly = true;
            this.txt_Receive.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_Receive.Size = new System.Drawing.Size(496, 277);
            this.txt_Receive.TabIndex = 4;
            // 
            // Form_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 341);
            this.Controls.Add(this.txt_Receive);
            this.Controls.Add(this.lbl_CD);
            this.Controls.Add(this.lbl_CTS);
            this.Controls.Add(this.btn_Connect);
            this.Controls.Add(this.cmb_Port);
            this.Font = new System.Drawing.Font("メイリオ", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Form_Main";
            this.Text = "トルクメータ ツール";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion

        private Serial_Port.SerialPortEx serialPortEx1;
        private System.Windows.Forms.ComboBox cmb_Port;
        private System.Windows.Forms.Button btn_Connect;
        private System.Windows.Forms.Label lbl_CTS;
        private System.Windows.Forms.Label lbl_CD;
        private System.Windows.Forms.TextBox txt_Receive;
    }
}
