/*
 * Holds the game's interface strings, plus a few resource-style names, as key/text pairs. The
 * table is filled once per process from one of two hard-coded tables, chosen by the configured
 * language. Dic does the loading and also serves as the shared cache: on its first call it reads
 * the language setting and fills the static dictionary with either the Chinese or the English
 * entries, and after that it only returns that same dictionary. Tem and Lis both call Dic first,
 * so callers never load anything themselves; Tem builds one exact key by joining its arguments
 * with colons, and Lis builds a colon-ended prefix and collects every entry whose key matches it.
 * The language is read only on that first load, so changing the setting later does not switch the
 * texts already loaded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORVILOR;

/// <summary>
/// One entry of the string table. Dic creates every instance, and Tem and Lis hand the same
/// instances back by reference. Assigning text on a returned object therefore changes what every
/// later lookup of that key sees.
/// </summary>
public class StringsTemplate
{
    /// <summary>
    /// The name the entry was stored under. Dic uses this same value as the msData key, so the two
    /// match when loaded. Reassigning it later does not re-key the dictionary, so the entry stays
    /// findable only under its old name.
    /// </summary>
    public string key;
    /// <summary>
    /// The value for the loaded language. Most values are display strings, but some are names such
    /// as "appIcon" or "but_mgame". Values are kept exactly as written, including inner and
    /// trailing spaces and full-width punctuation.
    /// </summary>
    public string text;

    /// <summary>
    /// Shared by every caller and subclass, and created by this initializer, so it is never null.
    /// It uses the default string comparer, which is ordinal and case-sensitive: "contactUs" and
    /// "ContactUs" are different keys.
    /// </summary>
    protected static Dictionary<string, StringsTemplate> msData = new Dictionary<string, StringsTemplate>();
    /// <summary>
    /// Set once by Dic on the first call and never cleared, so the table is built at most once per
    /// process.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Returns every loaded entry whose key equals the arguments joined by colons, or continues
    /// past them at a colon boundary. Each argument is converted with ToString, so numbers and enum
    /// values can be passed directly. A null argument throws a NullReferenceException before any
    /// matching starts. The list is new on each call, but its elements are the same instances held
    /// in msData.
    /// </summary>
    public static List<StringsTemplate> Lis(params object[] keys)
    {
        // Makes sure the table is loaded before it is scanned. Without this, a first call to Lis
        // would search an empty dictionary and return nothing.
        Dic();

        // Starts empty and gains one segment per argument. With no arguments the prefix stays
        // empty, every key matches it, and the whole table is returned.
        string _Key = string.Empty;
        // Walks the arguments in order, so Lis("a", "b") and Lis("b", "a") build different
        // prefixes and can return different entries.
        for (int i = 0; i < keys.Length; i++)
        {
            // A colon follows every argument, not only the gaps between them. Example:
            // Lis("Store", 2) builds "Store:2:". The trailing colon stops matches on part of a
            // word: the prefix for "Store" is "Store:", and the entry "Store_GetAll" is tested as
            // "Store_GetAll:", which does not start with it.
            _Key += keys[i].ToString() + ":";
        }

        // A fresh list per call, so callers may add to or clear it without touching the shared
        // table.
        List<StringsTemplate> _Out = new List<StringsTemplate>();
        // Scans every entry instead of doing one lookup, so the cost grows with the size of the
        // table. Results come out in the dictionary's enumeration order, which Dictionary does not
        // promise to be insertion order.
        foreach (var item in msData)
        {
            // A colon is added to each stored key before the test so that an exact key also
            // matches. For Lis("Skip"), both sides are "Skip:", so the entry is included. Keys in
            // both tables use underscores and a vertical bar, not colons. Lis("GetFreePanel_1")
            // therefore builds "GetFreePanel_1:", and "GetFreePanel_1|P003:" does not start with
            // it; that entry comes back only when its full key is passed. StartsWith(string) here
            // uses the current culture's comparison rules.
            if ((item.Key.ToString() + ":").StartsWith(_Key))
            {
                // Adds the stored instance itself, not a copy.
                _Out.Add(item.Value);
            }
        }

        // Returns an empty list, never null, when nothing matches.
        return _Out;
    }

    /// <summary>
    /// Loads the table on the first call and returns the same static dictionary on every call. The
    /// result is the live cache, not a copy, so anything a caller adds, removes or replaces in it
    /// is seen by every later Tem and Lis call.
    /// </summary>
    public static Dictionary<string, StringsTemplate> Dic()
    {
        // Only the first call loads; later calls go straight to the return.
        if (!msIsInit)
        {
            // The flag is raised before any entry is added, so loading is tried only once per
            // process. If reading the setting or an Add throws partway, later calls return the
            // dictionary as it stood at that point and do not retry.
            msIsInit = true;

            // Reads the configured language once and lower-cases its text form, so the test below
            // accepts "Chinese" or "CHINESE" alike. ToLower uses the current culture. The setting
            // is not read again after this first load.
            string _Language = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
            // Only the exact text "chinese" selects the Chinese table. Every other value falls
            // through to the English table.
            if (_Language == "chinese")
            {
                // One variable is reused for every entry, but each block creates a fresh instance
                // before filling it, so no two keys share an object. Dictionary.Add throws
                // ArgumentException on a repeated key, so each key may appear only once in a
                // branch. Both branches add the same keys in the same order, so a key found in one
                // language is found in the other.
                StringsTemplate _Template;

                // Key casing varies across the table, for example "ShareLabel" beside "contactUs",
                // "rateUs" and "appIcon". Callers must pass keys with exactly this casing, because
                // the comparer is case-sensitive.
                _Template = new StringsTemplate();
                _Template.key = "ShareLabel";
                _Template.text = "分享";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "EmailLabel";
                _Template.text = "邮件";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "PhotosLabel";
                _Template.text = "相册";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Info";
                _Template.text = "信息";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "contactUs";
                _Template.text = "联系我们";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "likeUs";
                _Template.text = "关注我们";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "rateUs";
                _Template.text = "为我们点赞";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // This entry's text is itself the key of another entry in the table ("likeUs").
                // The English branch gives a different name here, so the value depends on the
                // loaded language.
                _Template.key = "FacebookItemIcon";
                _Template.text = "likeUs";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // From here to HomepageTitle the entries hold names rather than sentences. The
                // Chinese values carry a "(cn)" suffix or a "cn" ending, while the English branch
                // uses the bare name, so one key resolves to a different name per language.
                _Template.key = "LoadingLogo";
                _Template.text = "LoadingLogo(cn)";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "LoadingLabel";
                _Template.text = "加载中……";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Skip";
                _Template.text = "跳过";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ForParents";
                _Template.text = "forparents(cn)";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "MoreGame";
                _Template.text = "but_mgame(cn)";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "appIcon";
                _Template.text = "appIcon(cn)";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "HomepageTitle";
                _Template.text = "homepagecn";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // "Getfree" is cased differently from the "GetFreePanel_" keys below, and each
                // must be requested with its own casing.
                _Template.key = "Getfree";
                _Template.text = "免费获得";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "New";
                _Template.text = "新的";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store";
                _Template.text = "商店";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "MiniStore";
                _Template.text = "迷你商店";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinStore";
                _Template.text = "金币商店";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Dis";
                _Template.text = "折扣！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Store_GetAll and the Store_*_Label keys share no colon-separated prefix, so Lis
                // cannot fetch them as a group. Each one has to be requested by its full key
                // through Tem.
                _Template.key = "Store_GetAll";
                _Template.text = "完整版";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_GetAll_Label";
                _Template.text = "解锁全部游戏内容并移除广告！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_NoAds_Label";
                _Template.text = "移除广告";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_TakePhotos_Label";
                _Template.text = "解锁小马拍照游戏";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_CleanHouse_Label";
                _Template.text = "解锁清洗马厩游戏";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_HorseDress_Label";
                _Template.text = "解锁游戏内小马所有的付费内容";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Spa_Label";
                _Template.text = "解锁小马洗澡游戏";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_HorseFood_Label";
                _Template.text = "解锁游戏内小马喂食中所有的食物";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_PrincessDress_Label";
                _Template.text = "解锁游戏内公主所有的付费内容";
                msData.Add(_Template.key, _Template);

                // Store_Restore_Label and Store_Purchased are plain labels; whether an item is
                // purchased is not tracked anywhere in this class.
                _Template = new StringsTemplate();
                _Template.key = "Store_Restore_Label";
                _Template.text = "恢复购买";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Purchased";
                _Template.text = "已购买";
                msData.Add(_Template.key, _Template);

                // Each Store_Package_N has a matching Store_Package_N_Label. The label texts
                // contain literal XX, YY and ZZ tokens, and nothing in this class replaces them,
                // so Tem returns them unchanged.
                _Template = new StringsTemplate();
                _Template.key = "Store_Package_0";
                _Template.text = "大钱箱（双倍金币包）";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_0_Label";
                _Template.text = "双倍金币包，买XX金币，送XX金币";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_1";
                _Template.text = "小钱箱（超值金币包）";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_1_Label";
                _Template.text = "超值金币包，买XX金币，送YY金币";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_2";
                _Template.text = "零钱袋（少量金币包）";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_2_Label";
                _Template.text = "少量金币包，买XX金币，送ZZ金币";
                msData.Add(_Template.key, _Template);

                // GetFreePanel_0 through GetFreePanel_4 are plain keys. Only the _1 slot is split
                // by code, into separate entries whose keys end in "|P003", "|P005" and "|P008".
                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_0";
                _Template.text = "需要累计观看完视频";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // The vertical bar is part of the key, not a separator that Tem or Lis
                // understands. Tem("GetFreePanel_1|P003") finds this entry, while
                // Tem("GetFreePanel_1", "P003") looks for "GetFreePanel_1:P003" and returns null.
                _Template.key = "GetFreePanel_1|P003";
                _Template.text = "永久获得游戏 - 小马洗澡";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_1|P005";
                _Template.text = "永久获得游戏 - 小马拍照";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_1|P008";
                _Template.text = "永久获得游戏 - 清洗马厩";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_2";
                _Template.text = "兑换";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_3";
                _Template.text = "连接中…";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_4";
                _Template.text = "立即观看";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // This text ends with a space after the punctuation. Because texts are stored
                // verbatim, anything that measures or compares it sees that space.
                _Template.key = "HeartTip";
                _Template.text = "快去参加小马跑酷吧！ ";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinNotEnough";
                _Template.text = "没有足够的金币";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // The two CoinNotEnough labels are told apart only by the numeric suffix, which a
                // caller can build as "CoinNotEnough_Label_" plus 0 or 1 before calling Tem with
                // the single combined string.
                _Template.key = "CoinNotEnough_Label_0";
                _Template.text = "参加小马跑酷以获取更多金币！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinNotEnough_Label_1";
                _Template.text = "参加小马训练以获取更多金币！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinGo";
                _Template.text = "参加跑酷";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ChoiceGift";
                _Template.text = "请选择一个礼物！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ChoiceAnotherGift";
                _Template.text = "选择另一个礼物？";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ComeBackTomorrow";
                _Template.text = "记得明天再来！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // TrainClass and Training_Title hold the same text, as do TrainGuide and
                // TrainingHelp_0. Each is still a separate entry, so editing one leaves the other
                // unchanged, in both branches.
                _Template.key = "TrainClass";
                _Template.text = "选择难度级别";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TrainGuide";
                _Template.text = "尽可能快的点击哦！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Scene tips exist only for codes P001, P002, P003, P004, P006 and P007.
                // Tem("SceneTipContent_P005"), or any other code, returns null.
                _Template.key = "SceneTipContent_P001";
                _Template.text = "公主的衣服脏啦，帮公主换件衣服再来玩吧！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P002";
                _Template.text = "小马衣服脏啦，换一件衣服再来玩吧！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P003";
                _Template.text = "小马脏了呢，给小马洗个澡再来玩吧！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P004";
                _Template.text = "小马饿了呢，先去吃点东西再来玩吧！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P006";
                _Template.text = "先去训练一下，给小马热热身再来玩吧！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P007";
                _Template.text = "快去参加小马跑酷吧！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Training_Title";
                _Template.text = "选择难度级别";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TrainingHelp_0";
                _Template.text = "尽可能快的点击哦！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TrainingHelp_1";
                _Template.text = "尽可能快的同时点击2个哦！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Difficulty levels run 0 to 2 by suffix. A caller indexing them must stay in that
                // range, or Tem returns null.
                _Template.key = "Traininglevel_0";
                _Template.text = "简单";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Traininglevel_1";
                _Template.text = "中等";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Traininglevel_2";
                _Template.text = "困难";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Trainingtips";
                _Template.text = "玩法";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // The three RaceScene_ entries share the "RaceScene_" text, but the underscore is
                // not a colon, so Lis("RaceScene") returns none of them.
                _Template.key = "RaceScene_Pause";
                _Template.text = "暂停";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RaceScene_MainScene";
                _Template.text = "主场景";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RaceScene_Resume";
                _Template.text = "继续";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Day keys use two-digit, zero-padded suffixes, so day 1 is "SignDays_01". A
                // caller starting from an integer must format it that way; Tem("SignDays", 1)
                // builds "SignDays:1" and returns null.
                _Template.key = "SignDays_01";
                _Template.text = "第一天";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_02";
                _Template.text = "第二天";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_03";
                _Template.text = "第三天";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_04";
                _Template.text = "第四天";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_05";
                _Template.text = "第五天";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // The Sign* button and title texts are separate keys, with no shared group that
                // Lis could match.
                _Template.key = "SignAllRewardsBtn";
                _Template.text = "开启全部礼包";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignMoreRewardsBtn";
                _Template.text = "免费再开一个";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignFinishBtn";
                _Template.text = "完成了";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignTitle";
                _Template.text = "你有新的礼物啦";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignOpenAllNotice";
                _Template.text = "开启全部！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // One entry per touch grade: Perfect, Good and Miss. Any other grade name returns
                // null from Tem.
                _Template.key = "TouchGrade_Perfect";
                _Template.text = "完美";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TouchGrade_Good";
                _Template.text = "真棒";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TouchGrade_Miss";
                _Template.text = "错过";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Talk_0 to Talk_7 are numbered without gaps, so "Talk_" plus an index from 0 to 7
                // always resolves, and index 8 returns null.
                _Template.key = "Talk_0";
                _Template.text = "亲爱的洛娜公主，好久不见！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_1";
                _Template.text = "是呀，好久不见了呢！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_2";
                _Template.text = "猜猜看，这次我给你带来了什么礼物呢？";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_3";
                _Template.text = "有礼物吗？好期待呀！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_4";
                _Template.text = "哇！好可爱的小马！是送我的吗？";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_5";
                _Template.text = "好厉害！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_6";
                _Template.text = "哈哈，是的，希望你喜欢！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_7";
                _Template.text = "好开心呀，它一定会成为我最亲密的朋友呢！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Gongxi";
                _Template.text = "恭喜";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Get";
                _Template.text = "获得金币";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Rank";
                _Template.text = "排名分数";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Fansnumber";
                _Template.text = "获得粉丝";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // The "+10%" is fixed text. No value is computed or inserted here, so a different
                // bonus needs the text edited in both branches.
                _Template.key = "RaceBonusScene";
                _Template.text = "比分奖励 +10%";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // The five star titles are independent keys. No rank order is stored with them,
                // and the Chinese texts keep a space between their two characters.
                _Template.key = "NewStarts";
                _Template.text = "新 人";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RisingStarts";
                _Template.text = "新 秀";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ShootingStarts";
                _Template.text = "新 星";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "EliteStarts";
                _Template.text = "明 星";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SuperStarts";
                _Template.text = "巨 星";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "World";
                _Template.text = "全球排行榜";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // The RankDialog_ column headers, like the other underscore groups, must be
                // requested one at a time by full key.
                _Template.key = "RankDialog_Rank";
                _Template.text = "排名";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RankDialog_Player";
                _Template.text = "玩家";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RankDialog_Fans";
                _Template.text = "粉丝";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Score";
                _Template.text = "进 度";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Contest";
                _Template.text = "竞 赛";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Ready";
                _Template.text = "准备好了";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // ChangeHorse, ChangePrincess and Change are three separate entries. Tem("Change")
                // matches only the last one, because Tem does no prefix matching.
                _Template.key = "ChangeHorse";
                _Template.text = "立即切换到小马换装吗？";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ChangePrincess";
                _Template.text = "立即切换到公主换装吗？";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Change";
                _Template.text = "所做修改也会保存哦！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Getmorecoin";
                _Template.text = "完成游戏可以获得更多金币！";
                msData.Add(_Template.key, _Template);
            }
            else /* English */
            {
                // Used for every language other than Chinese. It must define the same keys as the
                // Chinese table, because a key missing from the loaded branch makes Tem return
                // null with no fallback to the other language.
                StringsTemplate _Template;

                _Template = new StringsTemplate();
                _Template.key = "ShareLabel";
                _Template.text = "Share";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "EmailLabel";
                _Template.text = "E-mail";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "PhotosLabel";
                _Template.text = "Photos";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Info";
                _Template.text = "INFO";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "contactUs";
                _Template.text = "Contact Us";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "likeUs";
                _Template.text = "Like Us";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "rateUs";
                _Template.text = "Rate For Us";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "FacebookItemIcon";
                // Differs from the Chinese branch, whose value for this key is "likeUs". The value
                // here is a name, not display text.
                _Template.text = "info02";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "LoadingLogo";
                // Bare names here match the Chinese values above without their "(cn)" or "cn"
                // marker.
                _Template.text = "LoadingLogo";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "LoadingLabel";
                _Template.text = "Loading……";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Skip";
                _Template.text = "Skip";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ForParents";
                _Template.text = "forparents";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "MoreGame";
                _Template.text = "but_mgame";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "appIcon";
                _Template.text = "appIcon";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "HomepageTitle";
                _Template.text = "homepage";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Getfree";
                _Template.text = "Get Free";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "New";
                _Template.text = "NEW";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store";
                _Template.text = "STORE";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "MiniStore";
                _Template.text = "MINI STORE";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinStore";
                _Template.text = "COIN STORE";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Dis";
                _Template.text = "Discount!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_GetAll";
                // The trailing space inside the quotes is part of the stored text.
                _Template.text = "Buy Full Version ";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_GetAll_Label";
                _Template.text = "Unlock Everything & Remove Ads";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_NoAds_Label";
                _Template.text = "Remove Ads";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_TakePhotos_Label";
                // Store label wording differs from the Chinese texts in length and phrasing, but
                // the keys are identical, so callers need no language check.
                _Template.text = "Unlock Mini Game Cover Shoot";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_CleanHouse_Label";
                _Template.text = "Unlock Mini Game Muck Out";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_HorseDress_Label";
                _Template.text = "Unlock All Horse Items";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Spa_Label";
                _Template.text = "Unlock Mini Game Horse Bath";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_HorseFood_Label";
                _Template.text = "Unlock All Foods";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_PrincessDress_Label";
                _Template.text = "Unlock All Princess Items";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Restore_Label";
                _Template.text = "Restore";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Purchased";
                _Template.text = "Purchased";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_0";
                _Template.text = "Large Chest (Double Coins)";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_0_Label";
                // The placeholder tokens differ from the Chinese text for the same key: package 0
                // uses XX and YY here but XX twice there. Code that fills them in cannot assume
                // one token set per key across languages.
                _Template.text = "Lots of coins. Buy XX coins, get YY coins.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_1";
                _Template.text = "Small Chest (Lots of Coins)";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_1_Label";
                _Template.text = "A few coins. Buy XX coins, get ZZ coins.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_2";
                _Template.text = "O Bag (A Few Coins)";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Store_Package_2_Label";
                _Template.text = "A few coins. Buy XX coins, get ZZ coins.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_0";
                _Template.text = "You need to watch the videos";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Same vertical-bar keys as in the Chinese branch. They must stay spelled
                // identically, or the English table would miss them.
                _Template.key = "GetFreePanel_1|P003";
                _Template.text = "Permanently get the game - Horse Bath";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_1|P005";
                _Template.text = "Permanently get the game - Cover Shoot";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_1|P008";
                _Template.text = "Permanently get the game - Muck Out";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_2";
                _Template.text = "Get the game";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_3";
                _Template.text = "Connecting…";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "GetFreePanel_4";
                _Template.text = "Watch Now!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "HeartTip";
                _Template.text = "Hey, you've got just enough hearts for a date!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinNotEnough";
                _Template.text = "Not Enough Coins";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinNotEnough_Label_0";
                _Template.text = "Go to Horse Parkour to get more coins!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinNotEnough_Label_1";
                _Template.text = "Go to Horse Training to get more coins!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "CoinGo";
                _Template.text = "Go to Parkour";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ChoiceGift";
                _Template.text = "Please choose one!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ChoiceAnotherGift";
                _Template.text = "Choose another one!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ComeBackTomorrow";
                // The full-width exclamation mark at the end is part of the stored text.
                _Template.text = "Remember to come back tomorrow！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TrainClass";
                _Template.text = "Choose a difficulty level";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TrainGuide";
                _Template.text = "Tap as fast as you can!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Only the same six scene codes as in the Chinese branch are defined here.
                _Template.key = "SceneTipContent_P001";
                _Template.text = "Hey, Her Highness might need to change her clothes first.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P002";
                _Template.text = "Did she play in the mud? She needs to get changed!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P003";
                _Template.text = "It seems that she needs to take a bath first!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P004";
                _Template.text = "She's hungry. Feed her, please!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P006";
                _Template.text = "She needs to warm up first. Go to training!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SceneTipContent_P007";
                _Template.text = "Go to Horse Parkour!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Training_Title";
                _Template.text = "Choose a difficulty level";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TrainingHelp_0";
                _Template.text = "Tap as fast as you can!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TrainingHelp_1";
                _Template.text = "Tap them both as fast as possible!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Traininglevel_0";
                _Template.text = "Easy";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Traininglevel_1";
                _Template.text = "Normal";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Traininglevel_2";
                _Template.text = "Difficult";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Trainingtips";
                _Template.text = "How to play";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RaceScene_Pause";
                _Template.text = "Pause";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RaceScene_MainScene";
                _Template.text = "Home";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RaceScene_Resume";
                _Template.text = "Continue";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                // Zero-padded day keys, mirroring the Chinese branch exactly.
                _Template.key = "SignDays_01";
                _Template.text = "Day 1";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_02";
                _Template.text = "Day 2";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_03";
                _Template.text = "Day 3";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_04";
                _Template.text = "Day 4";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignDays_05";
                _Template.text = "Day 5";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignAllRewardsBtn";
                _Template.text = "Open all";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignMoreRewardsBtn";
                _Template.text = "One More";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignFinishBtn";
                _Template.text = "Finish";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignTitle";
                _Template.text = "You have some new presents";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SignOpenAllNotice";
                _Template.text = "OPEN ALL！";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TouchGrade_Perfect";
                _Template.text = "Perfect";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TouchGrade_Good";
                _Template.text = "Good";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "TouchGrade_Miss";
                _Template.text = "Miss";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_0";
                // Dialogue lines are indexed 0 to 7, as in the Chinese branch. A new line must be
                // added to both tables to stay reachable in both languages.
                _Template.text = "Long time no see, Princess Lorna.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_1";
                _Template.text = "Yeah, it's been a while.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_2";
                _Template.text = "Guess what I've got you!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_3";
                _Template.text = "What is it?";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_4";
                _Template.text = "Wow, what a lovely horse.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_5";
                _Template.text = "Well done!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_6";
                _Template.text = "Haha, I hope you'll like her!";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Talk_7";
                _Template.text = "I think we're going to be best friends.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Gongxi";
                _Template.text = "Congratulations";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Get";
                _Template.text = "Collected";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Rank";
                _Template.text = "Ranking";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Fansnumber";
                _Template.text = "Fans";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RaceBonusScene";
                // Fixed text; the percentage is not computed here.
                _Template.text = "Bonues +10%";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "NewStarts";
                _Template.text = "New Star";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RisingStarts";
                _Template.text = "Rising Star";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ShootingStarts";
                _Template.text = "Shooting Star";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "EliteStarts";
                _Template.text = "Elite Star";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "SuperStarts";
                _Template.text = "Super Star";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "World";
                _Template.text = "World Ranks";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RankDialog_Rank";
                _Template.text = "Rank";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RankDialog_Player";
                _Template.text = "PLAYER";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "RankDialog_Fans";
                _Template.text = "Fans";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Score";
                _Template.text = "Progress";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Contest";
                _Template.text = "Contest";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Ready";
                _Template.text = "I'm Ready";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ChangeHorse";
                _Template.text = "Leave to Horse Dressup?";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "ChangePrincess";
                _Template.text = "Leave to Princess Dressup?";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Change";
                _Template.text = "All changes will be saved.";
                msData.Add(_Template.key, _Template);

                _Template = new StringsTemplate();
                _Template.key = "Getmorecoin";
                _Template.text = "Get more coins by completing the mini games.";
                msData.Add(_Template.key, _Template);
            }
        }

        // Returns the same instance on every call, even if loading stopped partway. It is never
        // null, because the field initializer already created it.
        return msData;
    }

    /// <summary>
    /// Looks up exactly one entry by joining the arguments with colons, with no trailing colon, and
    /// returns the stored instance, or null when no key matches. Unlike Lis this is a single hash
    /// lookup with no prefix matching, so Tem("Store") returns only the "Store" entry. Calling it
    /// with no arguments throws IndexOutOfRangeException at keys[0], and a null argument throws
    /// NullReferenceException.
    /// </summary>
    public static StringsTemplate Tem(params object[] keys)
    {
        // The same lazy load as in Lis. Whichever of Tem or Lis runs first builds the whole table.
        Dic();

        // The key starts with the first argument's text. Example: Tem("Store_Package", 1) builds
        // "Store_Package:1", not "Store_Package_1", so keys that contain underscores must be
        // passed whole.
        StringBuilder _Key = new StringBuilder(keys[0].ToString());
        // With one argument, that argument is the whole key, so Tem("Talk_3") looks up "Talk_3"
        // directly.
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                // Colons go only between parts. That is why Tem("a", "b") looks up the key "a:b"
                // while Lis("a", "b") searches with the prefix "a:b:". Both reach an entry stored
                // as "a:b", but only Lis also returns longer keys such as "a:b:c".
                _Key.Append(":").Append(keys[i].ToString());
            }
        }

        StringsTemplate _Template;
        // TryGetValue avoids the KeyNotFoundException the indexer would throw, so a missing key
        // falls through to null.
        if (msData.TryGetValue(_Key.ToString(), out _Template))
        {
            return _Template;
        }

        // Callers must check for null before reading text, since a key missing from the loaded
        // language has no fallback.
        return null;
    }
}
