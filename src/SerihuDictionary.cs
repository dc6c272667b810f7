/*
 * Keeps an in-memory table of short texts in Japanese or English and draws one at random for a
 * given place and character. Each text is tagged with a bit mask of places (F), a bit mask of
 * characters (C) and one icon kind (I). Awake fills the table through InitDictionary, and Get
 * reads it, so Get only works once that has run. The two Convert overloads turn the game's Fields
 * and CharacterId values into single-bit masks for Get, and GetTriggerName maps the drawn text's
 * icon to a string. The language of every stored text is fixed at the moment the table is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// ～～セリフ辞書～～
    /// キャラがつぶやく文章
    /// </summary>
    public class SerihuDictionary : MonoBehaviour
    {
        /// <summary>
        /// Holds the whole table. It stays null until InitDictionary runs, and until then Get fails
        /// inside LINQ's Where, which throws ArgumentNullException on a null source. Only
        /// InitDictionary assigns it, and it replaces the previous list in one step.
        /// </summary>
        private List<Serihu> serihuList { get; set; }

        /// <summary>
        /// Place mask with one bit per place, so a text can name several places by OR-ing them; for
        /// example, F.Home | F.Park | F.Swee is 0x7. Get tests masks by bit containment, not by
        /// equality, so the values must stay distinct powers of two.
        /// </summary>
        [Flags]
        public enum F
        {
            Home = 0x1,
            Park = 0x2,
            Swee = 0x4,
            Shri = 0x8,
            Neon = 0x10,
            Endi = 0x20,
            EndiWakusei = 0x40,
            /// <summary>
            /// 0x1f is the OR of the five bits 0x1 through 0x10, so it covers Home, Park, Swee,
            /// Shri and Neon only. The 0x20 and 0x40 bits of Endi and EndiWakusei lie outside it,
            /// so a text tagged ALL never passes Get's filter for those two places.
            /// </summary>
            ALL = 0x1f,
        };
        /// <summary>
        /// Character mask, built like F with one bit per character from 0x1 to 0x400, so a text can
        /// list several characters with |.
        /// </summary>
        [Flags]
        public enum C
        {
            Tam = 0x1,
            Him = 0x2,
            Tsu = 0x4,
            Mas = 0x8,
            Jim = 0x10,
            Fuj = 0x20,
            Tai = 0x40,
            Bun = 0x80,
            Hed = 0x100,
            Sat = 0x200,
            Fut = 0x400,
            /// <summary>
            /// 0x3f is the OR of Tam through Fuj (0x1 to 0x20). Tai, Bun, Hed, Sat and Fut (0x40 to
            /// 0x400) are not in it, so texts tagged C.ALL are never drawn for those five
            /// characters.
            /// </summary>
            ALL = 0x3f,
        };
        /// <summary>
        /// Plain enum, not flags: each text carries exactly one icon kind, which GetTriggerName
        /// turns into a string.
        /// </summary>
        public enum I
        {
            /// <summary>
            /// Carried by every entry in the 1000-and-up block; GetTriggerName has no case for it.
            /// </summary>
            None = 0,
            Question = 1,
            Exclamation = 2,
            Heart = 3,
            Dot = 4,
        }

        /// <summary>
        /// Unity calls Awake once when the component instance is loaded, which builds the table so
        /// that Get can be used on this component afterwards.
        /// </summary>
        void Awake()
        {
            InitDictionary();
        }


        /// <summary>
        /// Rebuilds the table from scratch. Calling it again discards the old list and re-reads
        /// LanguageDetecter.IsJapanese for every entry, so this is the only way for stored texts to
        /// follow a language change. Entries 1 to 104 carry hand-written ids; the rest take
        /// sequential ids from the counter below.
        /// </summary>
        public void InitDictionary()
        {
            // Starting point for the auto-numbered block. Post-increment hands 1000 to the first
            // of those entries and 1048 to the 49th and last, keeping them apart from the
            // hand-written ids 1 to 104.
            var id = 1000;

            // The list is filled locally and assigned to serihuList only at the end, so the field
            // switches to a new table only once every entry is in it.
            var list = new List<Serihu>();
            // Each entry gives an id, a place mask, a character mask, an icon and a text. The
            // ternary picks the Japanese or English string once, here, and that choice stays
            // stored in the Serihu.
            list.Add(new Serihu(1, F.Home, C.Tam | C.Tsu | C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "むすこは とびはねています" : "The boy is hopping up and down."));
            // Tagged C.ALL, so this text can be drawn at Home for any of Tam through Fuj but not
            // for the characters at 0x40 and above. Get builds its fallback with the same text.
            list.Add(new Serihu(2, F.Home, C.ALL, I.Heart, LanguageDetecter.IsJapanese ? "もっと なでて ほしいようです" : "Looks like he wants to be pet more. "));
            list.Add(new Serihu(3, F.Home, C.Tam, I.Question, LanguageDetecter.IsJapanese ? "なかみが でています" : "The contents inside are coming out!"));
            list.Add(new Serihu(4, F.Home, C.Him | C.Tsu | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "まどの そとへ おもいを はせています" : "His thoughts are running out the window."));
            list.Add(new Serihu(5, F.Home, C.Tsu | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "まどが なぜ とうめいなのかを こいちじかん かんがえています" : "He thinks about why windows are transparent for an hour."));
            list.Add(new Serihu(6, F.Home, C.Jim, I.Question, LanguageDetecter.IsJapanese ? "まどべに いすわり そとの おとを きいています" : "He is listening to sounds by the window."));
            list.Add(new Serihu(7, F.Home, C.Him | C.Tsu | C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "クレヨンの はこを かじっています どうやら カラフルな おかしだと おもっている" : "He's chewing on a box of crayons. He must think they're multi-colored candies."));
            list.Add(new Serihu(8, F.Home, C.Him | C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "クレヨンが かれの こころを いろどっています" : "The crayons are coloring his heart."));
            list.Add(new Serihu(9, F.Home, C.Him | C.Tsu | C.Mas | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "いつか がかに なりたいと いいだすかも しれません" : "I thinks he's telling us he wants to be a painter."));
            list.Add(new Serihu(10, F.Home, C.Tsu | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "めいじょうしがたい ふんいきの えを うみだしています" : "He's produced an abstract work of art."));
            list.Add(new Serihu(11, F.Home, C.Him | C.Tsu | C.Mas | C.Jim, I.Heart, LanguageDetecter.IsJapanese ? "がようしの なか あなたと むすこが てを つないでいる" : "In the picture you and the boy are holding hands."));
            list.Add(new Serihu(12, F.Home, C.Him | C.Mas, I.Question, LanguageDetecter.IsJapanese ? "カーテンきじの やわらかさを たんのうしています" : "He's indulging in the sensation of the soft curtain fabric."));
            list.Add(new Serihu(13, F.Home, C.Him | C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "カーテンは むすこの すべてを つつみこむ そんざいです" : "The curtain has completely engulfed the boy."));
            list.Add(new Serihu(14, F.Home, C.Him | C.Tsu | C.Mas | C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "へやを あかるくして はなれて あそんでね" : "Why don't you make the room a brighter place and go play?"));
            list.Add(new Serihu(15, F.Home, C.Tsu | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "なぞの きかいの ふわふわした ひかりに みとれています" : "He is fascinated by the mystery machine's soft light."));
            list.Add(new Serihu(16, F.Home, C.Tsu | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "なぞの きかいの ふわふわした ひかりを つかもうとしています" : "He is trying to catch the mystery machine's soft light."));
            list.Add(new Serihu(17, F.Home, C.Him | C.Tsu | C.Mas | C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ゆかで ゴロゴロと ころがりつづけています" : "He's spinning around on the floor."));
            list.Add(new Serihu(18, F.Home, C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "なにもないはずの かべを じっと ながめています" : "He's just staring at the wall..."));
            list.Add(new Serihu(19, F.Home, C.Him | C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "テレビタレントを こころざしたい ようです" : "Looks like he's got his heart set on being a TV celebrity."));
            list.Add(new Serihu(20, F.Home, C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "じぶんには ない べつせかいを みつめています" : "He is spacing out completely."));
            list.Add(new Serihu(21, F.Home, C.Tsu | C.Fuj, I.Heart, LanguageDetecter.IsJapanese ? "めを うつろにさせて にやけています" : "He is grinning with blank eyes."));
            list.Add(new Serihu(22, F.Home, C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "どうやら ここでは ひとりにしてほしい みたいです" : "He somehow wants to stay right here."));
            list.Add(new Serihu(23, F.Home, C.Tsu | C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "テーブルの かげで ぼんやり と しています" : "The boy is resting in the shade of the table."));
            list.Add(new Serihu(24, F.Home, C.Him | C.Tsu, I.Question, LanguageDetecter.IsJapanese ? "テーブルの ひんやり しているところを きにいっています" : "The boy has taken a liking to the cool part of the table."));
            list.Add(new Serihu(25, F.Home, C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "つぎに かうときは ガラスせいの テーブルで あってほしいようです" : "Next time we buy a table he wants it to be made of glass."));
            list.Add(new Serihu(26, F.Home, C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "テーブルの うえに すわってみたい よっきゅうに かられています" : "The boy has a strong desire to sit on the table."));
            // Entries 27 to 29 pair F.ALL with C.ALL, so they pass Get's filter for every
            // combination of the five regular places and the six characters inside C.ALL. Example:
            // Get(F.Neon, C.Jim) checks 0x1f & 0x10 == 0x10 and 0x3f & 0x10 == 0x10, and both are
            // true.
            list.Add(new Serihu(27, F.ALL,C.ALL, I.Exclamation, LanguageDetecter.IsJapanese ? "オーブの かがやきに まどわされています" : "He is perplexed by the sparkling orbs."));
            list.Add(new Serihu(28, F.ALL, C.ALL, I.Exclamation, LanguageDetecter.IsJapanese ? "オーブは かれの こころを みすかすように そこに ゆらめいている" : "The orbs are shimmering through the boy's heart."));
            list.Add(new Serihu(29, F.ALL, C.ALL, I.Question, LanguageDetecter.IsJapanese ? "オーブの ように みえて じつは オーブでは ない いや やはり オーブだ" : "It looks like an orb but really it's not... no wait... It is! It is!"));
            // Entries 30 to 45 carry F.Park alone, so Get(F.Park, c) chooses among these and the
            // F.ALL entries whose character mask has c's bit.
            list.Add(new Serihu(30, F.Park, C.Tsu | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "いえに かえりたがっています" : "The boy wants to go home."));
            list.Add(new Serihu(31, F.Park, C.Him | C.Mas, I.Question, LanguageDetecter.IsJapanese ? "すなまみれ です" : "The boy is covered in sand like a powdered cinnamon doughnut. "));
            list.Add(new Serihu(32, F.Park, C.Him | C.Tsu | C.Mas | C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "すべりだいを すべっています" : "He is sliding down the slide."));
            list.Add(new Serihu(33, F.Park, C.Him | C.Mas, I.Question, LanguageDetecter.IsJapanese ? "すべりだいを すべりすぎて からだが すりへっています" : "The boy slid down the slide so much his body is literally wearing down."));
            list.Add(new Serihu(34, F.Park, C.Him | C.Tsu | C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "さわやかな かぜを かんじています" : "He feels the cool wind on his face."));
            list.Add(new Serihu(35, F.Park, C.Tsu | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ブランコに のりたくて もじもじ しています" : "The boy is dancing around wanting to go on the swing."));
            list.Add(new Serihu(36, F.Park, C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "ブランコの しくみを かいせき しています" : "The boy is analyzing the construction of the swing."));
            list.Add(new Serihu(37, F.Park, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ブランコに えいきゅうきかんを みいだしています" : "His findings conclude that the swing is actually a perpetual motion machine."));
            list.Add(new Serihu(38, F.Park, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ジャングルジムの ふくざつな こうぞうを かんさつしています" : "The boy is glancing over the complex design of the jungle gym."));
            list.Add(new Serihu(39, F.Park, C.Him | C.Mas | C.Jim, I.Question, LanguageDetecter.IsJapanese ? "ジャングルジムの てっぺんに のぼりたいようです" : "He wants to climb to the top of the jungle gym."));
            list.Add(new Serihu(40, F.Park, C.Tsu | C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "むすこ ひとりでは シーソーは かたむいた ままです" : "The boy is alone on the see saw with no one to play with."));
            list.Add(new Serihu(41, F.Park, C.Him | C.Mas, I.Heart, LanguageDetecter.IsJapanese ? "あなたと いっしょに シーソーに のりたがっています" : "He wants to see saw with you!"));
            list.Add(new Serihu(42, F.Park, C.Mas | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "すなのしろを つくっています なんて せいみつな ぞうけい なんだ" : "He is building the perfect sandcastle right down the minute details."));
            list.Add(new Serihu(43, F.Park, C.Him | C.Tsu, I.Exclamation, LanguageDetecter.IsJapanese ? "すなだんごの おみせを ひらいたようです" : "I think he wants open a sand cake shop."));
            list.Add(new Serihu(44, F.Park, C.Him | C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "どうぶつの のりものに あいさつを しています" : "The boy is saying hello to each animal ride on the playground."));
            list.Add(new Serihu(45, F.Park, C.Him | C.Tsu | C.Mas | C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "あなたに のりものが なんの どうぶつなのかを ききたがっています" : "He wants to know what kind of animal ride you are."));
            // The Swee group starts here. Some entries, such as 52, narrow the character mask to a
            // single bit, so that text only appears for that one character.
            list.Add(new Serihu(46, F.Swee, C.Him | C.Tsu | C.Mas | C.Jim | C.Fuj, I.Heart, LanguageDetecter.IsJapanese ? "ぱん が なければ けーき を たべれば いいじゃない" : "Well, if there's no cake, how about some bread?"));
            list.Add(new Serihu(47, F.Swee, C.Him | C.Mas, I.Heart, LanguageDetecter.IsJapanese ? "JKに かこまれています ヤダーチョーカワイイんですけどー とのことです" : "The high school girls are absolutely adoring the boy."));
            list.Add(new Serihu(48, F.Swee, C.Tsu | C.Mas | C.Jim, I.Heart, LanguageDetecter.IsJapanese ? "JKの ふとももに みいられています" : "He is checking out the high school girls' legs."));
            list.Add(new Serihu(49, F.Swee, C.Him | C.Tsu | C.Mas, I.Heart, LanguageDetecter.IsJapanese ? "シェフの てで うみだされていく スイーツに むちゅうです" : "The boy seems intensely focused on the chef's freshly made treats."));
            list.Add(new Serihu(50, F.Swee, C.Mas | C.Jim, I.Heart, LanguageDetecter.IsJapanese ? "できあがった スイーツに むすこは はくしゅ シェフは ドヤがお" : "The chef is beaming with pride as the boy applauds such fine confections."));
            list.Add(new Serihu(51, F.Swee, C.Him | C.Tsu | C.Mas | C.Jim, I.Heart, LanguageDetecter.IsJapanese ? "ウェイトレスが むすこに ケーキを ひとつくれました やったね" : "The waitress brought out a cake! YAY!"));
            list.Add(new Serihu(52, F.Swee, C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "ウェイトレスに ふまれかけています" : "The waitress almost squished the boy underneath her feet."));
            list.Add(new Serihu(53, F.Swee, C.Him | C.Tsu | C.Mas | C.Jim | C.Fuj, I.Heart, LanguageDetecter.IsJapanese ? "あまいかおりが あちらこちらから ただよっています" : "A sweet smell fills the room."));
            list.Add(new Serihu(54, F.Swee, C.Mas | C.Jim | C.Fuj, I.Heart, LanguageDetecter.IsJapanese ? "むすこは スイーツを まるで ほうせきのように みています" : "The boy eyes a sweet confection as if it were a diamond."));
            // None of the Shri entries include Tam, Him or Tsu. For those three characters at
            // Shri, only the F.ALL and C.ALL entries 27 to 29 remain, because entries 96 to 104
            // carry only the Mas, Fuj or Jim bit.
            list.Add(new Serihu(55, F.Shri, C.Mas | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "きんぎょ と いっしょ に およいでいる" : "He's swimming with the goldfish."));
            list.Add(new Serihu(56, F.Shri, C.Mas | C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "かきごおりを たべています あたまが いたいようだ" : "Looks like a brain freeze from eating a snow-cone."));
            list.Add(new Serihu(57, F.Shri, C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "りんごあめを たべたがっている ようです" : "The boy really wants a candy apple."));
            list.Add(new Serihu(58, F.Shri, C.Mas | C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "やきそばの かほり" : "The smell of yakisoba."));
            list.Add(new Serihu(59, F.Shri, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "わたあめで べたべたしている むすこが こちらに きている！" : "He is running around all sticky from the cotton candy."));
            list.Add(new Serihu(60, F.Shri, C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "おみくじの はこを のぞいています ズルを しようと している？" : "What?! Is he trying to cheat with the fortune box?"));
            list.Add(new Serihu(61, F.Shri, C.Jim, I.Question, LanguageDetecter.IsJapanese ? "おさいせんを いれたがっています かみのこの くせに" : "He wants to throw some coins in the box at the temple in spite of being the son of a god."));
            list.Add(new Serihu(62, F.Shri, C.Mas | C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "みこさんの ふる あのしろいものの なまえを しりたがっています" : "He wants to know the name of the white things she's waving around."));
            list.Add(new Serihu(63, F.Shri, C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "みこさんから あまざけを もらっています ほろよいむすこ" : "The boy is a little tipsy from drinking the amazake from the shrine maiden."));
            list.Add(new Serihu(64, F.Shri, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "さんぱいきゃくに あいさつを しています いぶんかこうりゅう" : "He is greeting the visitors to the shrine. A cultural exchange."));
            list.Add(new Serihu(65, F.Shri, C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "さんぱいきゃくと いっしょに おいのりを しています かみのこ なのに？" : "Even though he's the son of a god he prays with the shrine visitors."));
            list.Add(new Serihu(66, F.Shri, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "かみを しんじて いないようです かみのこの くせに" : "Despite being the son of a god, he shows no signs of faith."));
            list.Add(new Serihu(67, F.Shri, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "おまいりに はたして こうかはあるのか うたがっています" : "He doubts the prayers have any effect."));
            list.Add(new Serihu(68, F.Shri, C.Mas | C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ちょうちんの ぼんやりした あかりが むすこを オレンジに てらしています" : "The lantern is hitting the boy with a dim orange light."));
            list.Add(new Serihu(69, F.Neon, C.Mas | C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "ちょっと ワルに なった きぶんです" : "He's got a streak of evil running in him right now."));
            list.Add(new Serihu(70, F.Neon, C.Mas | C.Jim, I.Question, LanguageDetecter.IsJapanese ? "ネオンがいの きらきらかがやく けしきを ながめています" : "The boy is entranced by the flood of neon lights."));
            list.Add(new Serihu(71, F.Neon, C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "そらに かがやく ほしぼしに おもいを はせています" : "Thoughts are flying through the boy's head as he stares at the starry sky."));
            list.Add(new Serihu(72, F.Neon, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "マンホールの ふたの もようを みています" : "He's fixed on the manhole cover's design."));
            list.Add(new Serihu(73, F.Neon, C.Mas | C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "マンホールは なぜ まるいの？" : "Why are manhole's round?"));
            list.Add(new Serihu(74, F.Neon, C.Mas | C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "でんとうが チカチカ むすこを てらします" : "The streetlight is flickering over the boy."));
            list.Add(new Serihu(75, F.Neon, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "でんとうの あたらない くらやみに みを ひそめたいようです" : "He wants to hide himself where the lights can't reach."));
            list.Add(new Serihu(76, F.Neon, C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "よっぱらいを みている ああなっては いけないよ" : "Don't be a drunken fool!"));
            list.Add(new Serihu(77, F.Neon, C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "よっぱらいが ゲロを はいている むすこは どんびき" : "Our drunken boy kills the mood with a raging vomit."));
            list.Add(new Serihu(78, F.Neon, C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "よっぱらいに にんげんしゃかいの やみを みいだしています" : "He is discovering the dark side of humanity in his drunken stupor."));
            list.Add(new Serihu(79, F.Neon, C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "くろふくの するどいがんこうに こしが ひけています" : "The piercing eyes of the black clothes are scary."));
            list.Add(new Serihu(80, F.Neon, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "くろふくに げんきに あいさつしています すごいね" : "The boy is fervently greeting the black clothes."));
            list.Add(new Serihu(81, F.Neon, C.Mas | C.Jim | C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "くろねこだ ニャー" : "A black cat! Meow!"));
            list.Add(new Serihu(82, F.Neon, C.Mas | C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "ねこを よぶために ニャーニャーと なきまねを しています" : "The boy is calling the cat back. \"Meow! Meow!\""));
            list.Add(new Serihu(83, F.Neon, C.Mas | C.Jim, I.Question, LanguageDetecter.IsJapanese ? "カラーコーンに まとわりついている ボウシに したいようだ" : "The boy is wrapped around the cone. Looks like he's going to make it his hat."));
            list.Add(new Serihu(84, F.Neon, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ゴミぶくろを みています なかに はいりたがっている？" : "He's fixed on that garbage bag. He wants to go inside?"));
            list.Add(new Serihu(85, F.Neon, C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "ゴミぶくろを つついて なかみを ぶちまけました あーあ" : "He's poking at the bag and messing up the garbage."));
            list.Add(new Serihu(86, F.Neon, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "ゴミを ひろって ゴミばこへ もっていっています いいこだね" : "He's picking up the garbage and putting it in the can. Good boy."));
            list.Add(new Serihu(87, F.Neon, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "じぶんの ひかりで ネオンかんばんの いちぶに なっています" : "He became part of the neon sign with his own light!"));
            list.Add(new Serihu(88, F.Neon, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "みちばたの ゴミと じぶんを かさねています" : "On the side of the road he is stacking up the trash and himself!"));
            list.Add(new Serihu(89, F.Neon, C.Jim | C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ゴミを ひろって もっていくような せいかくでは ないようです" : "He doesn't seem like the type to pick up the garbage and take it away."));
            list.Add(new Serihu(90, F.Neon, C.Fuj, I.Question, LanguageDetecter.IsJapanese ? "ゴミに まぎれています ひろわれるのを まっている？" : "He's wrapped up in the trash. Is he waiting to be picked up?"));
            list.Add(new Serihu(91, F.Neon, C.Jim, I.Question, LanguageDetecter.IsJapanese ? "どうろに ねころがっています" : "The boy is laying out on the street."));
            list.Add(new Serihu(92, F.Neon, C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "ネオンがいの ふんいきに けおされています" : "The air of the neon street overwhelms the boy."));
            // Id 93 follows 92 but belongs to the Home group. Ids follow insertion order here, not
            // grouping, and Get shuffles anyway, so list order has no effect on which text is
            // drawn.
            list.Add(new Serihu(93, F.Home, C.Tam, I.Question, LanguageDetecter.IsJapanese ? "むすこは つるつる しています" : "The boy is slippery."));
            // A combined place mask: this text passes for Home, Park or Swee, because 0x1, 0x2 and
            // 0x4 each lie inside 0x7. It does not pass for Shri (0x8) or Neon (0x10).
            list.Add(new Serihu(94, F.Home | F.Park | F.Swee, C.Him, I.Exclamation, LanguageDetecter.IsJapanese ? "まんかいの えがおを あなたに みせています" : "He is smiling ear to ear at you."));
            list.Add(new Serihu(95, F.Home | F.Park | F.Swee, C.Tsu, I.Question, LanguageDetecter.IsJapanese ? "だれかと ともに いるのは そんなに すきでは ないようです" : "He's not the kind of person to be together with someone."));
            // Entries 96 to 104 pair F.ALL with a single character bit, giving Mas, Fuj and Jim
            // lines that can appear in every regular place.
            list.Add(new Serihu(96, F.ALL, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "きょうも げんき いっぱい！" : "The boy is in high spirits today as well!"));
            list.Add(new Serihu(97, F.ALL, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "にこにこ えがおは まるで せかいを てらすかの ようです" : "The boy's smile could light up the whole world."));
            list.Add(new Serihu(98, F.ALL, C.Mas, I.Exclamation, LanguageDetecter.IsJapanese ? "すべてを ちょうえつ するような そんざいかんが あります" : "He has the power to rise above everything."));
            list.Add(new Serihu(99, F.ALL, C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "ただ ひたすらに かたく こころを とざしています" : "He is fully intent on closing out his mind."));
            list.Add(new Serihu(100, F.ALL, C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "むすこの からを はずそうと しましたが かたくて はずせません" : "He tries to break free from his shell, but cannot completely."));
            list.Add(new Serihu(101, F.ALL, C.Fuj, I.Exclamation, LanguageDetecter.IsJapanese ? "あまり かまわないで ほしいようです ひとりに なりたそうだ" : "Looks like he got used to being by himself."));
            list.Add(new Serihu(102, F.ALL, C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "しょうじきに もうしあげると いま むすこは とても ジミです" : "To tell you the truth, the boy is a real bore."));
            list.Add(new Serihu(103, F.ALL, C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "ひとりぼっち は さみしい" : "Walking by yourself can be lonely."));
            list.Add(new Serihu(104, F.ALL, C.Jim, I.Exclamation, LanguageDetecter.IsJapanese ? "めだつことは したくない かといって かまわれないのも イヤな としごろです" : "He is shy, but on the other hand he's not at the age where he wants to be left alone."));

            // Ending texts use F.Endi or F.EndiWakusei, one character outside C.ALL, and I.None.
            // Each id++ returns the current counter and then advances it, so this line gets 1000
            // and the next gets 1001. Because F.ALL excludes 0x20, Get(F.Endi, C.Tai) matches only
            // the five entries tagged that way just below.
            list.Add(new Serihu(id++, F.Endi, C.Tai, I.None, LanguageDetecter.IsJapanese ? "むすこの あるべきすがたが そこにあります" : "The shape the boy should have is there."));
            list.Add(new Serihu(id++, F.Endi, C.Tai, I.None, LanguageDetecter.IsJapanese ? "なにもかもを てらしつくす たいようにんげんです！" : "He's a human that wants to shine on everything!"));
            list.Add(new Serihu(id++, F.Endi, C.Tai, I.None, LanguageDetecter.IsJapanese ? "とんでもない パワーを かんじます むすこは きっと りそうのせかいを つくれる" : "The boy that feels unimaginable power can make the ideal world."));
            list.Add(new Serihu(id++, F.Endi, C.Tai, I.None, LanguageDetecter.IsJapanese ? "ざんぞうだ。" : "It's an impression."));
            list.Add(new Serihu(id++, F.Endi, C.Tai, I.None, LanguageDetecter.IsJapanese ? "そのなの とおり たいようの さまを しています" : "And just like that he fulfills the role of the sun."));
            list.Add(new Serihu(id++, F.Endi, C.Bun, I.None, LanguageDetecter.IsJapanese ? "マシンガントークの もちぬしです" : "He is the proud owner of a motor mouth."));
            list.Add(new Serihu(id++, F.Endi, C.Bun, I.None, LanguageDetecter.IsJapanese ? "ポジティブではあるが ゆうきが たりない" : "He has positivity but not enough courage."));
            list.Add(new Serihu(id++, F.Endi, C.Bun, I.None, LanguageDetecter.IsJapanese ? "ものごとを すぐ あきらめてしまうことも あるようです" : "He looks like he could give up everything at once."));
            list.Add(new Serihu(id++, F.Endi, C.Bun, I.None, LanguageDetecter.IsJapanese ? "いっしょうけんめいに いきている それは たしかです" : "There is no question he puts in his full strength every time."));
            list.Add(new Serihu(id++, F.Endi, C.Hed, I.None, LanguageDetecter.IsJapanese ? "ぐちゃ ぐちゃお です" : "Ah, what a mess."));
            list.Add(new Serihu(id++, F.Endi, C.Hed, I.None, LanguageDetecter.IsJapanese ? "もはや かたちを たもてません" : "He can no longer hold his shape."));
            list.Add(new Serihu(id++, F.Endi, C.Hed, I.None, LanguageDetecter.IsJapanese ? "かれは かれなりに いきてきた その けっかが こちらです" : "He lived by his own rules, and this is the result."));
            list.Add(new Serihu(id++, F.Endi, C.Hed, I.None, LanguageDetecter.IsJapanese ? "りそうとは せいはんたい それでも むすこは いきている それでいいのです" : "The complete opposite of ideal, but at least he's alive and kicking."));
            list.Add(new Serihu(id++, F.Endi, C.Hed, I.None, LanguageDetecter.IsJapanese ? "どろどろに とけきった むすこに なんと こえを かけるべきなのか" : "Should we point out  the boy is melty mess?"));
            list.Add(new Serihu(id++, F.Endi, C.Sat, I.None, LanguageDetecter.IsJapanese ? "このよは むじょうだ" : "This world is uncertain."));
            list.Add(new Serihu(id++, F.Endi, C.Sat, I.None, LanguageDetecter.IsJapanese ? "よに すくいは そんざいしないと さとったようです" : "He realizes there is just no saving this world."));
            list.Add(new Serihu(id++, F.Endi, C.Sat, I.None, LanguageDetecter.IsJapanese ? "むすこは むがのきょうちに たっしました わたしたちの こえは とどきません" : "The boy is having an out of body experience. There's no reaching him."));
            list.Add(new Serihu(id++, F.Endi, C.Sat, I.None, LanguageDetecter.IsJapanese ? "あるいみでは かみとして あるべきすがただと いえます" : "In a sense it is the proper place for a god."));
            list.Add(new Serihu(id++, F.Endi, C.Sat, I.None, LanguageDetecter.IsJapanese ? "ゆさぶっても びくとも うごきません" : "Even if you try to shake him he won't budge."));
            list.Add(new Serihu(id++, F.Endi, C.Fut, I.None, LanguageDetecter.IsJapanese ? "おんがくを きいて かんしょうに ひたっています" : "He's wrapped up in his headphones listening to the music."));
            list.Add(new Serihu(id++, F.Endi, C.Fut, I.None, LanguageDetecter.IsJapanese ? "それなりに すなおに それなりに ふまじめに いきてきたみたいです" : "He lived his life between obedience and rebellion."));
            list.Add(new Serihu(id++, F.Endi, C.Fut, I.None, LanguageDetecter.IsJapanese ? "ふつうの にんげんとして いきていく それが かれの いきざまです" : "He strives for a normal human life."));
            list.Add(new Serihu(id++, F.Endi, C.Fut, I.None, LanguageDetecter.IsJapanese ? "ひとごみに まぎれて ふっと どこかへ いってしまいそうです" : "In the blink of an eye he disappears into the crowd."));
            list.Add(new Serihu(id++, F.Endi, C.Fut, I.None, LanguageDetecter.IsJapanese ? "ふつうに いきて ふつうに しぬ それが いちばん しょうに あっています" : "To live and die as a normal human is the best way to exist."));
            // Same layout as the F.Endi block, five texts per character, but under the 0x40 bit.
            // Because the two place bits differ, these texts never mix with the F.Endi ones.
            list.Add(new Serihu(id++, F.EndiWakusei, C.Tai, I.None, LanguageDetecter.IsJapanese ? "みずと みどりが ゆたかな わくせい です" : "A planet overrun with water and vegetation."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Tai, I.None, LanguageDetecter.IsJapanese ? "たいようの ひかりを いっぱいに あびて みんな いきいきと しています" : "Everyone is bathing in the beautiful sunlight."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Tai, I.None, LanguageDetecter.IsJapanese ? "このわくせいには いつも にじが でている ようです" : "There's always rainbows dancing on this planet."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Tai, I.None, LanguageDetecter.IsJapanese ? "なにひとつ ふじゆうがない へいわな せかい" : "A world with complete peace and freedom."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Tai, I.None, LanguageDetecter.IsJapanese ? "むすこも このわくせいを きにいってる みたいです" : "He likes this planet."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Bun, I.None, LanguageDetecter.IsJapanese ? "わくせい いちめんに いきものが ひしめきあっています" : "The planet's surface is jam-packed with animals."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Bun, I.None, LanguageDetecter.IsJapanese ? "ものすごく にぎやかというか しょうじきに いうと うるさいです" : "It's certainly full of life, but way too noisy to be honest."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Bun, I.None, LanguageDetecter.IsJapanese ? "おなじかたちの いきものしか いないようです" : "Every life form looks the same here."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Bun, I.None, LanguageDetecter.IsJapanese ? "みんなどこか たのしそうですが きゅうくつそうでも あります" : "Looks like everyone is having fun, but overcrowding is a problem."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Bun, I.None, LanguageDetecter.IsJapanese ? "むすこは このわくせいが おちつくらしいです" : "The boy appears to be settling down on this planet."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Hed, I.None, LanguageDetecter.IsJapanese ? "いきものが すめるばしょは つくられた ふねのうえしか ありません" : "The only place for life to live is on the ship that was built."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Hed, I.None, LanguageDetecter.IsJapanese ? "イカのような ばけものだけが じゆうに せいかつしています" : "Only a squid monster lives freely here."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Hed, I.None, LanguageDetecter.IsJapanese ? "まともな わくせいを つくりたかった ときもあった かもしれない" : "Perhaps there was a time where an honest planet was made but this is uncertain."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Hed, I.None, LanguageDetecter.IsJapanese ? "もうどくの ガスが ふきだしていて キケンです" : "There are poison gasses blowing around."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Hed, I.None, LanguageDetecter.IsJapanese ? "むすこは このわくせいでもいいと おもっているようです" : "The boy thinks this planet is also good."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Sat, I.None, LanguageDetecter.IsJapanese ? "もはや わくせいなのか？" : "Is this a planet already?"));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Sat, I.None, LanguageDetecter.IsJapanese ? "わくせいそのものが いきものなのか そうでないのか" : "Is that life on the planet, or something else?"));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Sat, I.None, LanguageDetecter.IsJapanese ? "めと めが あう けれど いしそつうは できなさそうです" : "Our eyes meet but It seems we can't understand each other."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Sat, I.None, LanguageDetecter.IsJapanese ? "とても かたい いしで おおわれた わくせいです" : "The planet is covered with solid stones."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Sat, I.None, LanguageDetecter.IsJapanese ? "むすこは このわくせいに なにをかんじているのか" : "How is the boy feeling about this planet?"));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Fut, I.None, LanguageDetecter.IsJapanese ? "あなたの すんでいる わくせいと そっくりです" : "It's just like the planet you live on!"));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Fut, I.None, LanguageDetecter.IsJapanese ? "コンクリートで おおわれた みどりがすくない わくせいです" : "The planet is covered in concrete with a sprinkling of trees and grass."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Fut, I.None, LanguageDetecter.IsJapanese ? "いきものは みんな いそがしそうに しています" : "All the life on the planet seems to be very busy."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Fut, I.None, LanguageDetecter.IsJapanese ? "しかくいたてものが たくさん ならんでいます" : "There are many square buildings all lined up."));
            list.Add(new Serihu(id++, F.EndiWakusei, C.Fut, I.None, LanguageDetecter.IsJapanese ? "むすこは このわくせいしか いばしょがないと おもっています" : "This is the only place where the boy can belong."));

            // Publishes the finished list; Get always reads whichever list was assigned here last.
            serihuList = list;
        }

        /// <summary>
        /// 表示するせりふを取得
        /// </summary>
        /// <param name="field">エリア種別</param>
        /// <param name="character">キャラクター別</param>
        public Serihu Get(F field, C character)
        {
            // Keeps an entry when its place mask contains every bit of field and its character
            // mask contains every bit of character. It then orders the survivors by a fresh Guid
            // per element and takes the first, which draws one at random. Example: field F.Park
            // (0x2) keeps F.Park and F.ALL entries (0x1f & 0x2 == 0x2) and drops F.Home ones (0x1
            // & 0x2 == 0). A multi-bit mask such as Home|Park keeps only entries holding both
            // bits, and a zero mask keeps every entry.
            var selectedSerihu = serihuList
                .Where(s => (s.Fields & field) == field) //表示フィールド
                .Where(s => (s.Characters & character) == character)//表示キャラクター
                .OrderBy(n => Guid.NewGuid())
                .FirstOrDefault();
            
            // Null when nothing passes both filters. For example, Get(F.Home, C.Tai) finds
            // nothing: no Home entry has bit 0x40, and both F.ALL and C.ALL lack the Endi bits and
            // the Tai bit.
            if (selectedSerihu == null)
            {
                MyLogger.LogWarning("Serihu Not found.");
                // A new fallback is created on each miss with id -1, which no table entry uses.
                // Its text repeats entry 2, and its language is read at this call rather than when
                // the table was built.
                return new Serihu(-1, F.ALL,C.ALL, I.Exclamation, LanguageDetecter.IsJapanese ? "もっと なでて ほしいようです" : "Looks like he wants to be pet more. ");
            }
            return selectedSerihu;
        }

        /// <summary>
        /// Translates a Fields value into its single F bit for Get. Only the five regular places
        /// are mapped, so F.Endi and F.EndiWakusei never come out of this method.
        /// </summary>
        public F Convert(Fields f)
        {
            switch (f)
            {
                case Fields.Home:
                    return F.Home;
                case Fields.Park:
                    return F.Park;
                case Fields.Sweets:
                    return F.Swee;
                case Fields.Shrine:
                    return F.Shri;
                case Fields.Neon:
                    return F.Neon;
                // Any other Fields value is logged as an error and treated as Home, so Get still
                // gets a valid mask and returns a Home text.
                default:
                    MyLogger.LogError("Unknown field type. " + f.ToString());
                    return F.Home;
            }
        }
        /// <summary>
        /// Translates a CharacterId into its single C bit, with one case for each of the eleven
        /// characters. Get's character test therefore reduces to whether an entry's mask includes
        /// that one bit.
        /// </summary>
        public C Convert(CharacterId c)
        {
            switch (c)
            {
                case CharacterId.c11_Tamago:
                    return C.Tam;
                case CharacterId.c21_Himawari:
                    return C.Him;
                case CharacterId.c22_Tsukushi:
                    return C.Tsu;
                case CharacterId.c31_Masaru:
                    return C.Mas;
                case CharacterId.c32_Jimmy:
                    return C.Jim;
                case CharacterId.c33_Fujitsubo:
                    return C.Fuj;
                case CharacterId.c41_Taiyo:
                    return C.Tai;
                case CharacterId.c42_Bunbun:
                    return C.Bun;
                case CharacterId.c43_Hedoro:
                    return C.Hed;
                case CharacterId.c44_Satori:
                    return C.Sat;
                case CharacterId.c45_Futsuu:
                    return C.Fut;
                // Unlisted ids log an error and fall back to C.Tam, so a Tam text is drawn
                // instead.
                default:
                    MyLogger.LogError("Unknown character type. " + c.ToString());
                    return C.Tam;
            }
        }

        /// <summary>
        /// アイコン種別からトリガー名取得
        /// </summary>
        public string GetTriggerName(I icon)
        {
            // Each case returns the name of the matching enum member as a string.
            switch (icon)
            {
                case I.Dot:
                    return "Dot";
                case I.Exclamation:
                    return "Exclamation";
                case I.Heart:
                    return "Heart";
                case I.Question:
                    return "Question";
                // I.None, which every entry from id 1000 up carries, has no case. It lands here,
                // logs an error and yields "Dot".
                default:
                    MyLogger.LogError("Unknown icon type. " + icon.ToString());
                    return "Dot";
            }
        }

        /// <summary>
        /// One table row. Its setters are private, so after construction nothing outside the class
        /// can change an entry, and Get hands out the stored instances themselves.
        /// </summary>
        public class Serihu
        {
            /// <summary>
            /// Get does not use it for matching. Ids 1 to 104 are set by hand, ids from 1000 come
            /// from the counter, and -1 marks Get's fallback.
            /// </summary>
            public int Id { get; private set; }
            /// <summary>
            /// Place bit mask that Get tests with (Fields &amp; field) == field; Characters below
            /// is tested the same way against the character argument.
            /// </summary>
            public F Fields { get; private set; }
            public C Characters { get; private set; }
            public I Icon { get; private set; }
            public string Text { get; private set; }
            public Serihu(int id, F field, C chara, I icon, string text)
            {
                Id = id;
                Fields = field;
                Characters = chara;
                Icon = icon;
                Text = text;
            }

            /// <summary>
            /// The masks are formatted as enums. With [Flags], a combined value prints as its
            /// member names joined by commas, for example 0x7 as "Home, Park, Swee", while an exact
            /// match such as 0x1f prints as "ALL".
            /// </summary>
            public override string ToString()
            {
                return string.Format("[Serihu: Id={0}, Fields={1}, Characters={2}, Icon={3}, Text={4}]", Id, Fields, Characters, Icon, Text);
            }
        }
    }
}
