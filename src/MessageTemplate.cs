/*
 * Holds a fixed set of localized text entries (notifications and survey labels) in one shared
 * static dictionary keyed by colon-separated paths such as "Survey:OKTextLab". The dictionary is
 * filled lazily on the first call to any of the three static accessors, using the language read
 * from the settings asset at that moment. Tem joins its arguments into one exact key and looks it
 * up. Lis joins its arguments into a prefix and collects every entry under it. Dic fills the
 * dictionary if needed and returns it.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class MessageTemplate
{
    public string key;
    public string Text;

    public MessageTemplate() { }
   
     /// <summary>
     /// Shared by all callers and filled only once. Dic returns this same instance, so any change a
     /// caller makes to it is seen by Lis and Tem.
     /// </summary>
     static protected System.Collections.Generic.Dictionary<string, MessageTemplate> msData = new System.Collections.Generic.Dictionary<string, MessageTemplate>();
   
     /// <summary>
     /// Set to true before the entries are added, so if reading the language throws, later calls
     /// skip filling and see an empty dictionary.
     /// </summary>
     static protected bool msIsInit = false;
    /// <summary>
    /// 获取list类型列表，模糊
    /// </summary>
    /// <param name="keys"></param>
    /// <returns></returns>
    static public List<MessageTemplate> Lis(params object[] keys)
    {
        Dic();
        // Each key gets a trailing ":" so matching works on whole segments. For example,
        // ("notifi","next") gives "notifi:next:", which does not match "notifi:nextday". With no
        // keys the prefix is empty and every entry is returned.
        string path = string.Empty;
        foreach (var p in keys)
        {
            path += p.ToString() + ":";
        }
        List<MessageTemplate> res = new List<MessageTemplate>();
        foreach (var p in msData)
        {
            // The ":" appended to the stored key lets an exact full key match too. For example,
            // "Survey:OKTextLab:" starts with the prefix built from ("Survey","OKTextLab").
            if ((p.Key + ":").StartsWith(path))
            {
                res.Add(p.Value);
            }
        }
        return res;
    }
   
    static public Dictionary<string, MessageTemplate> Dic()
    {
        // The text is chosen once, so changing the language setting after the first call has no
        // effect on these entries.
        if (!msIsInit)
        {
            msIsInit = true;
            MessageTemplate tem;
            string lang = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();
            // Only a language that lowercases to "chinese" selects the Chinese texts. Any other
            // value falls through to English.
            if(lang == "chinese")
            {
                //notification
                tem = new MessageTemplate();
                tem.key = "notifi:nextday";
                tem.Text = "😄又是新的一天，该去看看你的小马啦！😄";
                // Dictionary.Add throws on a duplicate key, so each key may appear only once per
                // branch.
                msData.Add(tem.key, tem);
                
                tem = new MessageTemplate();
                tem.key = "notifi:thirdday";
                // This text holds two alternatives joined by "|||". This class returns the string
                // whole and does no splitting.
                tem.Text = "😢你的小马饿了，该喂食了呦！😢|||😄来和你的小马一起玩耍吧！😄";
                msData.Add(tem.key, tem);
                
                tem = new MessageTemplate();
                tem.key = "notifi:fourthday";
                tem.Text = "💗你的小马想你啦，快回去看看吧！💗|||😄小马又有新衣服了，快去试试吧！😄";
                msData.Add(tem.key, tem);

                //survey 
                tem = new MessageTemplate();
                tem.key = "Survey:GenderSurveyTitle";
                tem.Text = "男孩还是女孩？";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GenderSurveyContent";
                tem.Text = "请告诉我们你是男孩还是女孩，以便我们为你提供更好的游戏体验。";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GirlTextLab";
                tem.Text = "女孩";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:BoyTextLab";
                tem.Text = "男孩";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyTitle";
                tem.Text = "你几岁了？";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyContent";
                tem.Text = "请告诉我们你的年纪以便我们为你提供适当的游戏内容。";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeTextLab";
                tem.Text = "年龄：";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:OKTextLab";
                tem.Text = "好的";
                msData.Add(tem.key, tem);
            }
            else
            {
                //notification
                tem = new MessageTemplate();
                tem.key = "notifi:nextday";
                tem.Text = "😄Another new day! Go check your horse.😄";
                msData.Add(tem.key, tem);
                
                tem = new MessageTemplate();
                tem.key = "notifi:thirdday";
                tem.Text = "😢Little horse is hungry, go feed her! 😢|||😄Play with your furry friend!😄";
                msData.Add(tem.key, tem);
                
                tem = new MessageTemplate();
                tem.key = "notifi:fourthday";
                tem.Text = "💗Little horse misses you, please come back!💗|||😄Wow, little horse got a new outfit. Help her get dressed!😄";
                msData.Add(tem.key, tem);

                //survey
                tem = new MessageTemplate();
                tem.key = "Survey:GenderSurveyTitle";
                tem.Text = "Are you a boy or a girl?";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GenderSurveyContent";
                tem.Text = "Please tell us you're a Boy or Girl so that you can have a better game experience";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GirlTextLab";
                tem.Text = "Girl";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:BoyTextLab";
                tem.Text = "Boy";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyTitle";
                tem.Text = "How old are you";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyContent";
                tem.Text = "please let us know your age so that we can tailor this game appropriately";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeTextLab";
                tem.Text = "Age:";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:OKTextLab";
                tem.Text = "OK";
                msData.Add(tem.key, tem);
            }
        }
        return msData;
    }
   
    static public MessageTemplate Tem(params object[] keys)
    {
        Dic();
        // keys must contain at least one element, or indexing keys[0] throws. A null element
        // throws when ToString is called on it.
        StringBuilder keySB = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; ++i)
            {
                // Joins the parts with ":", with no trailing separator. For example,
                // ("Survey","AgeTextLab") gives "Survey:AgeTextLab", which must match a stored key
                // exactly.
                keySB.Append(":").Append(keys[i].ToString());
            }
        }
        MessageTemplate res;
        // An unknown key yields null instead of throwing, so callers must check the result.
        if (msData.TryGetValue(keySB.ToString(), out res))
            return res;
        return null;
    }
}
