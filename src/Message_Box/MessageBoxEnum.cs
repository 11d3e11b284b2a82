namespace Message_Box
{
    //	表示アイコン
    public enum MessageIcon { Stop, Information, Exclamation, Question }

    //	表示方法 (shutter:モーダル, through:モードレス)
    public enum DispStyle { shutter, through }

    //	表示ボタン
    public enum BoxButton { OK, YesNo, OKCancel, YesNoCancel }

    //	デフォルトボタン
    public enum Default_Button { First, Second, Third }
}
