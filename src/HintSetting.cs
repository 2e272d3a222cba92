/*
 * Stores the step-by-step hints and final answers for twenty puzzles in two static tables, one in
 * Chinese and one in Japanese, both keyed by puzzle number 1 through 20. GetHintData checks the
 * global Initializer.language setting on every call to choose a table. It then returns a new
 * HintSettingBase whose three string fields come from the entry for the requested number. The
 * tables are static, so every HintSetting component shares the same data and returns the same
 * result for the same number and language.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from MonoBehaviour but defines no Unity callbacks and no instance fields; GetHintData's
/// result depends only on the static tables and Initializer.language, so any instance gives the
/// same answer.
/// </summary>
public class HintSetting : MonoBehaviour {

    /// <summary>
    /// Chinese table, used whenever the language setting is anything other than exactly "Japanese".
    /// Keys run 1 to 20 with no gaps and match the Japanese table's keys one for one, and every
    /// entry sets all three fields. Adding a puzzle means adding the same key to both tables, or
    /// GetHintData will throw for the language whose table lacks it.
    /// </summary>
    static Dictionary<int, HintSettingBase> hintSetting_Overseas = new Dictionary<int, HintSettingBase>() {
        {1,new HintSettingBase(){
            hintFirst="调查一下木箱子旁边的东西吧。",
            hintSecond="从塑料袋里拿到「冷掉的肉包」和「干电池」，并在操作台上使用电池。",
            answer="操作台的谜题是地面上的颜色。答案是「上：黄色」「右：红色」「下：绿色」「左：蓝色」。",
        }},
        {2,new HintSettingBase(){
            hintFirst = "想办法修好动力室中信号不好的显示器。",
            hintSecond = "玄关里就有解决方法哦。",
            answer = "右边的球形物体上可以拿到「天线」，把它装到信号不好的显示器上吧。",
        }},
        {3,new HintSettingBase(){
            hintFirst = "两个显示器。",
            hintSecond = "玄关左边医学实验室的门上有个暗号机关。比较一下两个显示器的画面吧。",
            answer = "玄关显示器上的宇宙暗号文字和「UDIUQDROMN」一一对应。把对应的字母输入暗号机关，答案是「ROQIU」(肉球)。",
        }},
        {4,new HintSettingBase(){
            hintFirst = "实验室的左边有个像邮筒一样的机器。",
            hintSecond = "点击玄关显示器左边的盖板吧。",
            answer = "实验室的的道具台上拿到「铁块」，并把「钥匙的设计图」和「铁块」按顺序塞进邮筒一样的机器里吧。",
        }},
        {5,new HintSettingBase(){
            hintFirst = "找找看有没有可以使用钥匙的地方。",
            hintSecond = "在玄关的玻璃展示柜上使用「钥匙」。",
            answer = "把得到的「石板」道具放在动力室中的中央动力炉的左边空缺处吧。",
        }},
        {6,new HintSettingBase(){
            hintFirst = "去实验室看看吧。",
            hintSecond = "实验室的地上有「按钮」，把它按到食堂的微波炉上。看看宇宙人喜欢的食物是什么？",
            answer = "打开微波炉，放入「冷掉的肉包」，得到「热好的肉包」后，把肉包放在餐桌的蒸笼上吧。",
        }},
        {7,new HintSettingBase(){
            hintFirst = "调查实验室右侧的武器保险柜吧。",
            hintSecond = "下方的3x3的造型在其他房间中是不是也能找到？",
            answer = "看看2楼寝室的床吧。一中心为起点「左上 右上 中央 下 右下」是绿色的话，就能打开保险柜了。",
        }},
        {8,new HintSettingBase(){
            hintFirst = "将高处的物体打下来吧。",
            hintSecond = "去找找看有没有挂着很多坠饰的房间呢？",
            answer = "2楼的寝室，对着右边第二个挂着的土星坠饰使用「镭射枪」吧。",
        }},
        {9,new HintSettingBase(){
            hintFirst = "找到土星坠饰的使用方法。",
            hintSecond = "在通道里的显示器台座上使用「土星坠饰」。旋转土星坠饰来解开谜题吧。",
            answer = "观察2楼食堂里的餐具摆放。从左往右旋转土星坠饰，使其与餐具方向一致：「上下 右上左下 左右 右下左上」。台座下面会打开，拿走里面的道具吧。",
        }},
        {10,new HintSettingBase(){
            hintFirst = "使用石板吧。",
            hintSecond = "把这个「石板」安装在动力室中中央动力炉的右边空缺处吧。",
            answer = "3楼的操纵室，操作摇杆的中间可以拿到「钥匙」喵。",
        }},
        {11,new HintSettingBase(){
            hintFirst = "去2楼的寝室吧。",
            hintSecond = "用3楼拿到的钥匙打开地上的盖子，得到「望远镜」。",
            answer = "把望远镜安装在寝室右边的架子上，就能清楚的看到窗外的景色了。",
        }},
        {12,new HintSettingBase(){
            hintFirst = "用望远镜观察窗外的小行星。",
            hintSecond = "注意小行星上面环形山的大小和形状。",
            answer = "1楼的中央动力室墙壁上的密码跟小行星的环形山有关。小行星上的字母是左右翻转的。反过来就是答案「UFO」。",
        }},
        {13,new HintSettingBase(){
            hintFirst = "1楼动力室里面的宝物库中得到「螺丝刀」。",
            hintSecond = "寻找可以拧开的螺丝吧。",
            answer = "1楼动力室墙上的密码盘可以用「螺丝刀」打开。",
        }},
        {14,new HintSettingBase(){
            hintFirst = "螺丝刀可以在两个地方使用哦。",
            hintSecond = "在道具栏中选择「螺丝刀」，点击手柄处的按钮可以调节螺丝刀的刀口形状。",
            answer = "1楼动力室的中央动力炉下面使用螺丝刀吧。打开的盖板下面有把手，可以在宝物库的密码盘处使用哦。",
        }},
        {15,new HintSettingBase(){
            hintFirst = "去1楼的宝物库看看吧。",
            hintSecond = "可以得到两个道具。",
            answer = "木箱旁边漂浮的闪光物和小老鼠君给的笔记。",
        }},
        {16,new HintSettingBase(){
            hintFirst = "注意暗号笔记的白色部分。",
            hintSecond = "笔记上写着4个数字哦。",
            answer = "暗号笔记上的数字是「9413」。这就是通道里的显示器上的密码哦。",
        }},
        {17,new HintSettingBase(){
            hintFirst = "解开通道尽头的大门上的谜题吧。",
            hintSecond = "注意上面的绿色按钮，在其他的房间找找线索吧。",
            answer = "医疗实验室的4只培养液中的动物就是线索哦。答案是从左往右「向下2段」「最下面」「向下1段」「向下3段」。",
        }},
        {18,new HintSettingBase(){
            hintFirst = "在格纳库的右边储藏室中可以得到「黑光灯」。",
            hintSecond = "找一找哪里的墙上有手电筒的标志呢？",
            answer = "在最初的地下1楼仓库的墙上使用「黑光灯」吧。按照提示的顺序点击操纵室的摇杆「右 左 左 右 左」。",
        }},
        {19,new HintSettingBase(){
            hintFirst = "石板好像还没收集全哦。",
            hintSecond = "去1楼的医疗实验室看看吧。",
            answer = "将「石板的设计图」和「陨石」按顺序放入邮筒型机器，就能制作出最后一块「石板」了。",
        }},
        {20,new HintSettingBase(){
            hintFirst = "3楼的操纵室的窗户外，有许多火箭飞过哦。火箭上面的标志还有印象吗？",
            hintSecond = "火箭上面的标志还有印象吗？",
            answer = "再看看2楼玄关和中央动力室的显示器，就能解开猫老大的培养槽下面的密码。答案是「DQIU」(地球)。最后大家一起从2楼的格纳库坐逃生舱返回地球吧。",
        }},
    };

    /// <summary>
    /// Japanese table, read only when Initializer.language equals "Japanese". Entry numbers line up
    /// with the table above, so hint 7 covers the same puzzle step in both languages. Text edits
    /// here do not carry over to the other table and must be made in both. Both tables are built
    /// once when the class is first used, and nothing in this class modifies them afterwards.
    /// </summary>
    static Dictionary<int, HintSettingBase> hintSetting = new Dictionary<int, HintSettingBase>() {
        {1,new HintSettingBase(){
            hintFirst="木箱の横にあるものを調べましょう。",
            hintSecond="袋の中から「冷掉的肉包」を入手し、ティッシュをどかして「干电池」を入手したら台座に使いましょう。",
            answer="台座の謎は床の色と合わせます。答案是「上：黄色」「右：赤色」「下：緑色」「左：青色」です。",
        }},
        {2,new HintSettingBase(){
            hintFirst = "動力室の電波の悪いモニターを何とかしましょう。",
            hintSecond = "玄关に解決できるものがあります。",
            answer = "右側にある丸い物体から「天线」を入手し、電波の悪いモニターに使用しましょう。",
        }},
        {3,new HintSettingBase(){
            hintFirst = "モニターは2つあります。",
            hintSecond = "玄关の扉にも、暗号があります。2つのモニターを比べてみましょう。",
            answer = "暗号の文字の翻訳が「ウチュウキチニクマン」です。その要領で扉の暗号をみると「ニクキュウ」になります。",
        }},
        {4,new HintSettingBase(){
            hintFirst = "实验室の左奥にポストのような機械があります。",
            hintSecond = "玄关にあるモニター台の左側のフタをタップして開けましょう。",
            answer = "实验室のワゴンから「铁块」を入手します。实验室のポストのような機械に「钥匙的设计图」「铁块」の順番で使用しましょう。",
        }},
        {5,new HintSettingBase(){
            hintFirst = "钥匙がかかっている場所がないか調べましょう。",
            hintSecond = "玄关のショーケースに「钥匙」を使用しましょう。",
            answer = "アイテム「石板」を動力室の左側に使いましょう。",
        }},
        {6,new HintSettingBase(){
            hintFirst = "实验室に行きましょう。",
            hintSecond = "实验室の床から「ボタン」を入手し、食堂のレンジに使いましょう。宇宙人が食べていた食事は？",
            answer = "レンジの扉を開けて「冷掉的肉包」を使用すると「热好的肉包」を入手できます。テーブルのセイロに使いましょう。",
        }},
        {7,new HintSettingBase(){
            hintFirst = "实验室の右奥にある棚の謎を解きましょう。",
            hintSecond = "縦3つ、横3つの物はどこかの部屋にありませんでしたか？",
            answer = "2楼の寝室のベッドを見て解く謎です。真ん中を起点として「左上・右上・中央・下・右下」を緑にします。ガラス扉が開くのでアイテムを入手しましょう。",
        }},
        {8,new HintSettingBase(){
            hintFirst = "高い位置の物を打ち落としましょう。",
            hintSecond = "いろいろな物がぶら下がっている部屋はありませんでしたか？",
            answer = "2楼の寝室に行き、右から2つ目の土星に「镭射枪」を使用しましょう。",
        }},
        {9,new HintSettingBase(){
            hintFirst = "土星坠饰をどこかに使いましょう。",
            hintSecond = "通路のモニター台に「土星坠饰」を使うと謎が解けるようになります。土星のマークがどこかの部屋にあるので探しましょう。",
            answer = "2楼の食堂の食器を見て解く謎です。左から「上下・右上と左下・左右・右下と左上」に輪が来るようにします。台下が開くので、アイテムを入手しましょう。",
        }},
        {10,new HintSettingBase(){
            hintFirst = "石板を使いましょう。",
            hintSecond = "アイテム「石板」を動力室の右側に使いましょう。",
            answer = "3楼の操縦室のレバーの間に「钥匙」があるので入手しましょう。",
        }},
        {11,new HintSettingBase(){
            hintFirst = "2楼の寝室に行きましょう。",
            hintSecond = "床下収納庫に钥匙を使用し、「望远镜」を入手します。",
            answer = "寝室の右側に望远镜の台があるので、望远镜を使用すると窓の外が拡大できるようになります。",
        }},
        {12,new HintSettingBase(){
            hintFirst = "望远镜で外の惑星をよく見よう。",
            hintSecond = "惑星のクレーターの大きさと、クレーターの周りに注目しましょう。",
            answer = "1楼动力室、壁にある謎を解きます。惑星のクレーターに書かれたアルファベットが反転していました。答案是「UFO」です。",
        }},
        {13,new HintSettingBase(){
            hintFirst = "1楼の宝物庫の工具入れから「螺丝刀」を入手しましょう。",
            hintSecond = "謎のパネルがビスで止まっていた場所があります。",
            answer = "1楼动力室、壁にある謎のビスに「螺丝刀」を使用しましょう。",
        }},
        {14,new HintSettingBase(){
            hintFirst = "螺丝刀を使える場所は全部で2か所です。",
            hintSecond = "アイテム欄で「螺丝刀」を拡大し、持ち手をタップするとブラスマイナスを変えれます。",
            answer = "1楼动力室、中央の動力炉にマイナス螺丝刀を使いましょう。レバーは、プラス螺丝刀で外した場所で使います。",
        }},
        {15,new HintSettingBase(){
            hintFirst = "1楼の宝物庫に行きましょう。",
            hintSecond = "2つのアイテムが入手できます。",
            answer = "木箱の側で浮かんでいる物と、ねずみからアイテムを入手する事ができます。",
        }},
        {16,new HintSettingBase(){
            hintFirst = "暗号の紙は白い部分に注目してみます。",
            hintSecond = "暗号の紙は数字が4つ書かれています。",
            answer = "暗号の紙は「9413」です。通路にあるモニターの謎の答えになります。",
        }},
        {17,new HintSettingBase(){
            hintFirst = "通路の奥の扉にある謎を解きましょう。",
            hintSecond = "緑色のボタンに注目して、他の部屋を探しましょう。",
            answer = "实验室の4体の動物を見て答える謎です。答案是「左：2段楼下げる」「左から2番目：1番下」「右から2番目：1段楼下げる」「右：3段楼下げる」です。",
        }},
        {18,new HintSettingBase(){
            hintFirst = "格納庫の右の扉から「ブラックライト」を入手しましょう。",
            hintSecond = "ライトのようなマークをどこかの壁に見ませんでしたか？",
            answer = "地下1楼の倉庫の壁に「ブラックライト」を使用します。操縦室のレバーを「右・左・左・右・左」の順でタップしましょう。",
        }},
        {19,new HintSettingBase(){
            hintFirst = "石板がまだ全部そろっていないようです。",
            hintSecond = "1楼の实验室に行きましょう。",
            answer = "「石板の設計図」「隕石」の順番でポストのような機械に使い、「石板」を入手しましょう。",
        }},
        {20,new HintSettingBase(){
            hintFirst = "3楼の操縦室の窓に、ロケットが飛んでいます。",
            hintSecond = "ロケットに書かれたマークに見覚えはありませんか？",
            answer = "2楼の玄关と動力室にあるモニターを見て、部屋2の大きい猫の培養液にある謎を解きます。答案是「チキュウ」です。2楼の格納庫から脱出しましょう。",
        }},
    };

    /// <summary>
    /// Returns a fresh HintSettingBase rather than the stored entry, so a caller that changes the
    /// returned fields leaves the shared table untouched for later calls. hintID must be a key from
    /// 1 to 20; any other value, such as 0 or 21, makes the Dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public HintSettingBase GetHintData(int hintID) {
        // Created before the branch so both language paths fill the same object and share the
        // single return at the end.
        HintSettingBase theHintSettingBase = new HintSettingBase();

        // String equality is exact and case-sensitive, so "japanese" or null falls through to the
        // Chinese table. Example: language "English" with hintID 3 returns the strings of entry 3
        // in the Chinese table.
        if (Initializer.language == "Japanese") {
            // Each field does its own lookup with the same key, so all three strings always come
            // from one entry.
            theHintSettingBase.hintFirst = hintSetting[hintID].hintFirst;
            theHintSettingBase.hintSecond = hintSetting[hintID].hintSecond;
            theHintSettingBase.answer = hintSetting[hintID].answer;
        } else {
            // Same three assignments against the Chinese table; a missing key throws on the first
            // line, before any field is set, so no half-filled object is ever returned.
            theHintSettingBase.hintFirst = hintSetting_Overseas[hintID].hintFirst;
            theHintSettingBase.hintSecond = hintSetting_Overseas[hintID].hintSecond;
            theHintSettingBase.answer = hintSetting_Overseas[hintID].answer;
        }


        return theHintSettingBase;
    }
}

/// <summary>
/// 問題のヒント文章や答案等を指定した番号に紐づける
/// </summary>
public class HintSettingBase {
    /// <summary>
    /// Every entry in both tables assigns all three fields, so objects from GetHintData have a
    /// non-null string in each; an instance created elsewhere and left unfilled has null fields.
    /// </summary>
    public string hintFirst;//ヒント①
    public string hintSecond;//ヒント②
    public string answer;   //答え
}
