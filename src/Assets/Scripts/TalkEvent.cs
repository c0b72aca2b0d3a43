/// <summary>
/// Fills parallel 24-entry arrays (text, frame position, left and right speaker names) for one
/// numbered talk event. SetTalkStrs writes from talkStrIndex onward, and TalkEventManager walks the
/// entries one per Space press. Lines that continue a paragraph extend str with +=, so each entry
/// holds the whole paragraph so far and the box appears to grow. Speaker names are written only on
/// entries where a speaker appears or changes; all other name entries stay null.
/// </summary>
public class TalkEvent
{
    public enum TalkPosition { None, Left, Right }
    private int talkStrIndex = 0;
    private int talkEventNum = 0;

    public string[] talkStr = new string[24];
    public TalkPosition[] talkPos = new TalkPosition[24];
    public string[] talkerLName = new string[24];
    public string[] talkerRName = new string[24];

    /// <summary>
    /// num 0 builds the opening tutorial, 10 the ending, and any other value a single error line.
    /// For cases 0 and 10 the return value is the index of the last line written, not a count; case
    /// 0 writes entries 0..9 and returns 9.
    /// </summary>
    public int SetTalkStrs(int num = 0)
    {
        string str;
        switch (num)
        {
            case 0:
                this.talkerLName[this.talkStrIndex] = "Player";
                this.talkPos[this.talkStrIndex] = TalkPosition.Left;
                str = "ここはいったい・・・？";
                this.talkStr[this.talkStrIndex] = str;
                // Moves to the next entry; each line's text and position are written at the
                // current index before this step.
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str = "ここはドッジワールド。\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                // Appends to the previous entry's text, so entry 2 repeats entry 1 followed by the
                // new sentence.
                str += "君はこの世界を救うために呼ばれたのだよ。";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.Left;
                this.talkStr[this.talkStrIndex] = "異世界転生ってやつね。";
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str = "理解が早くて助かる。\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str += "では早速だがチュートリアルだ。\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str += "「W,A,S,D」キーで上下左右に移動、";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str += "「スぺース」キーでボールを投げられる。\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str += "投げたボールがキャッチされずに敵に当たればダメージが与えられるぞ。\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                // Assigning instead of appending starts a fresh page for the final tutorial line.
                str = "ただし、跳ね返ってきたボールは「スペース」キーでキャッチしないと、\n" +
                    "ダメージを食らうから注意してくれ。";
                this.talkStr[this.talkStrIndex] = str;
                // No increment after the last line, which is why the returned index equals that
                // line's index.
                break;
            case 10:
                this.talkerRName[this.talkStrIndex] = "Boss";
                this.talkPos[this.talkStrIndex] = TalkPosition.Right;
                str = "やられたああああああ！！！！(消滅)";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkerLName[this.talkStrIndex] = "Player";
                this.talkPos[this.talkStrIndex] = TalkPosition.Left;
                str = "ボスみたいなやつを倒したぞ！";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                // The right speaker changes from Boss to Ball here at index 2, so TalkEventManager
                // hides the Boss model and shows Ball.
                this.talkerRName[this.talkStrIndex] = "Ball";
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str = "ありがとう少年よ・・・\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.Right;
                str += "君のおかげで闇の魔王を倒すことができた。";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.Right;
                str += "短い冒険ではあったが、間違いなくこの世界を救ったのだ。";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.Left;
                str = "(解説してたのはこのボールだったのか・・・)";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.Right;
                str = "元の世界に帰っても、この偉業を誇りに思ってほしい。\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.Right;
                str += "それではさらばだ！ありがとう少年！";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str = "こうして俺は、サクッと元の世界に帰ったのであった・・・\n";
                this.talkStr[this.talkStrIndex] = str;
                this.talkStrIndex++;
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                str = "\n\n～Fin～\n(タイトルに戻ります)";
                this.talkStr[this.talkStrIndex] = str;
                // Case 10 also fills entries 0..9 and returns 9.
                break;
            default:
                this.talkPos[this.talkStrIndex] = TalkPosition.None;
                this.talkStr[this.talkStrIndex] = "TalkEventError";
                // Unlike the other cases this increments, so a fresh instance returns 1 with the
                // error text at index 0.
                this.talkStrIndex++;
                break;
        }

        return this.talkStrIndex;
    }
}
