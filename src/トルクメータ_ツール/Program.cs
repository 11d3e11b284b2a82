/*
 * Enables visual styles and runs Form_Main as the main window, passing its constructor the
 * modifier keys held down when the program starts.
 */
using System;
using System.Windows.Forms;

using Message_Box;

namespace トルクメータ_ツール
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //  シリアルポートの状態をデザイン時にのみ変更できるようにしたが，
            //  ほかの設定をCtrlキーを押しながら起動時に変更できるようにするため以下のようにした．
            Application.Run(new Form_Main(Control.ModifierKeys));

        }
    }
}
