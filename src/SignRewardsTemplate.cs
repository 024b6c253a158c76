/*
 * Holds a fixed table of 136 reward records built in code and answers lookups on it. Dic fills the
 * shared static dictionary msData on its first call and returns that dictionary. Tem and Lis each
 * call Dic before reading, so any of the three can be the first call into the class and no
 * separate setup step is needed. Tem joins its arguments with ":" and returns the record whose key
 * equals the result, or null. Lis returns every record whose key, followed by ":", starts with the
 * arguments each followed by ":". All three hand out references to the same stored record objects,
 * so a field changed through one result is seen by every later lookup.
 */
using System.Text;
using System.Collections.Generic;

public class SignRewardsTemplate
{

    /// <summary>
    /// Dictionary key for this record. Dic stores each record under this exact string, and Tem and
    /// Lis match against it, never against ID. Matching is case-sensitive, so the mixed casing in
    /// this table matters: "princess_shoe_01" starts lowercase while "Princess_shirt_01" does not,
    /// and "hat_01" is lowercase while "Crown_01" is capitalised. A caller that builds a key from a
    /// stem must use the casing of that particular group.
    /// </summary>
    public string key;
    /// <summary>
    /// Runs from 1 to 136 in the order the records are added in Dic, one per record, with no gaps
    /// or repeats. Neither lookup reads it: Tem(17) builds the key "17" and returns null, and
    /// Lis(17) builds the prefix "17:" and returns an empty list. Finding a record by ID means
    /// scanning Dic().Values and comparing this field.
    /// </summary>
    public int ID;
    /// <summary>
    /// Holds one of three strings in this table: "Coin" for IDs 1 to 16, "Food" for IDs 17 to 26,
    /// and "Dress" for IDs 27 to 136. The Makeup, Hair, Earring, hat, Crown and Horse keys are
    /// "Dress" as well. It is a plain string, so a misspelt value would still compile and be
    /// stored, and neither Tem nor Lis filters on it.
    /// </summary>
    public string Type;
    /// <summary>
    /// Amount set per record. The Coin records rise from 100 to 1000 and sum to 6800 across all
    /// sixteen; every Food and Dress record has 1.
    /// </summary>
    public int Number;
    /// <summary>
    /// Set to 0 for every Coin and Food record and to 100 for every Dress record in this table; no
    /// other value occurs.
    /// </summary>
    public int CoinValue;
    /// <summary>
    /// Ranges from 7 down to 1, and only Coin records go above 1. Summed over the whole table it is
    /// 181: 61 from the 16 Coin records (7+7+7+6+6+6+4+4+3+3+2+2+1+1+1+1) plus 1 each from the 10
    /// Food records and the 110 Dress records. Nothing in this class reads it.
    /// </summary>
    public int Weight;
    /// <summary>
    /// One table shared by every caller, keyed by each record's key field. It starts empty and is
    /// filled only inside Dic, which is why Lis and Tem call Dic before they read it; reading
    /// msData directly before any of the three methods has run finds zero entries. Being static and
    /// protected, it is the same instance for any derived class as well.
    /// </summary>
    protected static Dictionary<string, SignRewardsTemplate> msData = new Dictionary<string, SignRewardsTemplate>();
    /// <summary>
    /// Guards the one-time fill in Dic. It goes from false to true once and nothing here sets it
    /// back, so the table is built at most once per process. If a caller cleared the dictionary
    /// returned by Dic, the flag would stay true and the table would not be refilled.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Prefix search over the keys. The prefix is made from the arguments, each turned into text
    /// with ToString and followed by ":", and each stored key also gets a trailing ":" before
    /// comparing. The extra ":" on both sides makes a single argument act as a whole-key match.
    /// Lis("Coin_01") returns just that record. Lis("Coin_1") builds "Coin_1:", which is not the
    /// start of "Coin_10:" or "Coin_16:", so it returns an empty list rather than seven coin
    /// records. With no arguments the prefix stays empty and every record is returned.
    /// </summary>
    public static List<SignRewardsTemplate> Lis(params object[] keys)
    {
        // Makes sure the table is filled, so Lis works even when it is the first call made into
        // this class.
        Dic();
        // Starts empty, so a call with no arguments leaves the prefix empty, and StartsWith with
        // an empty prefix is true for every key. That call returns all 136 records.
        string skeys = string.Empty;
        // Builds the prefix by repeated string concatenation. A null argument makes
        // curObj.ToString() throw NullReferenceException before any matching starts. Two
        // arguments, such as Lis("Coin_01", "x"), give "Coin_01:x:", which is longer than
        // "Coin_01:" and so cannot be its start. No key in this table contains ":", so any call
        // with two or more arguments returns an empty list.
        foreach (object curObj in keys)
            skeys += curObj.ToString() + ":";
        // A new list is made on every call and filled with references to the stored records.
        // Adding or removing items in the list leaves msData unchanged, but changing a record's
        // fields through it changes the shared table.
        List<SignRewardsTemplate> list = new List<SignRewardsTemplate>();
        // Visits every entry (136 once the table is filled) in the dictionary's enumeration order,
        // so the cost is the same whether one record matches or none. StartsWith(string) uses the
        // current culture's comparison, which is case-sensitive: Lis("coin_01") matches nothing,
        // and neither does Lis("Princess_shoe_01"), because that key is stored in lowercase.
        foreach (var curData in msData)
            if ((curData.Key.ToString() + ":").StartsWith(skeys))
                list.Add(curData.Value);
        // Returns an empty list, never null, when nothing matches, so callers can loop over the
        // result without a null check.
        return list;
    }
    /// <summary>
    /// Builds the table lazily on the first call and, on every call, returns the msData dictionary
    /// itself rather than a copy. Because the caller receives the live object, any entries it adds
    /// or removes are seen by later Lis and Tem calls. Lis and Tem read records only after this
    /// fill, and they guarantee it by calling this method first.
    /// </summary>
    public static Dictionary<string, SignRewardsTemplate> Dic()
    {
        // After the first call this test is false and the method only returns the existing table,
        // so the long fill below runs at most once.
        if (!msIsInit)
        {
            // The flag is set before any entry is added. Running the fill a second time would fail
            // on the very first Add, because Dictionary.Add throws ArgumentException for a key
            // that already exists, such as "Coin_01".
            msIsInit = true;
            // One local variable is reused for every record. Each block assigns a fresh instance
            // before setting the fields. Without that new, a block would overwrite the previous
            // record's fields and store the same object under a second key, so both keys would
            // show the later values.
            SignRewardsTemplate signRewardsTemplate;
            // Every block has the same shape: create an instance, set key, ID, Type, Number,
            // CoinValue and Weight, then Add it under its key. Coin_01 to Coin_03 share Number 100
            // and Weight 7, the highest Weight in the table.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_01";
            // IDs are typed by hand in each block, and nothing here checks them. A repeated or
            // skipped ID would be stored without any error, unlike a repeated key, which makes Add
            // throw.
            signRewardsTemplate.ID = 1;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 100;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 7;
            // Add uses the key field set just above, so the dictionary key and the record's key
            // agree at the moment of adding. Changing key on a record afterwards does not move its
            // dictionary entry. Tem("Coin_01") returns this same instance.
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_02";
            signRewardsTemplate.ID = 2;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 100;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 7;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_03";
            signRewardsTemplate.ID = 3;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 100;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 7;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Coin_04 to Coin_06 raise Number to 200 and lower Weight to 6. Tem("Coin_05")
            // therefore returns ID 5 with Number 200 and Weight 6.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_04";
            signRewardsTemplate.ID = 4;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 200;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 6;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_05";
            signRewardsTemplate.ID = 5;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 200;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 6;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_06";
            signRewardsTemplate.ID = 6;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 200;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 6;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Coin_07 and Coin_08 have Number 300 and Weight 4. By this point the Coin Weights add
            // up to 7+7+7+6+6+6+4+4 = 47.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_07";
            signRewardsTemplate.ID = 7;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 300;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 4;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_08";
            signRewardsTemplate.ID = 8;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 300;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 4;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Coin_09 and Coin_10 have Number 400 and Weight 3. Coin_10 is not found by
            // Lis("Coin_1") because of the ":" boundary that Lis adds after each key.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_09";
            signRewardsTemplate.ID = 9;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 400;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 3;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_10";
            signRewardsTemplate.ID = 10;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 400;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 3;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Coin_11 has Number 500 and Coin_12 has Number 600, both with Weight 2. From here on,
            // each Coin record adds 100 to Number.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_11";
            signRewardsTemplate.ID = 11;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 500;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 2;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_12";
            signRewardsTemplate.ID = 12;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 600;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 2;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Coin_13 to Coin_16 take Numbers 700, 800, 900 and 1000, each with Weight 1. That
            // brings the Coin Weights to 61 and the Coin Numbers to 6800.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_13";
            signRewardsTemplate.ID = 13;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 700;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_14";
            signRewardsTemplate.ID = 14;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 800;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_15";
            signRewardsTemplate.ID = 15;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 900;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Coin_16 closes the Coin group at ID 16. Every later record has Number 1 and Weight
            // 1.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Coin_16";
            signRewardsTemplate.ID = 16;
            signRewardsTemplate.Type = "Coin";
            signRewardsTemplate.Number = 1000;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // IDs 17 to 26 are Food records, each with Number 1, CoinValue 0 and Weight 1.
            // Apple_01 and Apple_02 have numeric suffixes, but Grape and Lemon that follow do not,
            // so Tem("Grape") finds a record while Tem("Grape_01") returns null.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Apple_01";
            signRewardsTemplate.ID = 17;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Apple_02";
            signRewardsTemplate.ID = 18;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Grape";
            signRewardsTemplate.ID = 19;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            // Lemon is stored with a capital L. The dictionary's default string comparer is
            // ordinal and case-sensitive, so Tem("lemon") misses this record and returns null.
            signRewardsTemplate.key = "Lemon";
            signRewardsTemplate.ID = 20;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Cake_01";
            signRewardsTemplate.ID = 21;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Cake_02";
            signRewardsTemplate.ID = 22;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Pop_01 to Pop_04 end the Food group at ID 26. A group cannot be fetched by its stem:
            // Lis("Pop") builds the prefix "Pop:", which no key starts with, so it returns an
            // empty list instead of these four records.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Pop_01";
            signRewardsTemplate.ID = 23;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Pop_02";
            signRewardsTemplate.ID = 24;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Pop_03";
            signRewardsTemplate.ID = 25;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Pop_04";
            signRewardsTemplate.ID = 26;
            signRewardsTemplate.Type = "Food";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 0;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // From here to the end, IDs 27 to 136, every record has Type "Dress", Number 1,
            // CoinValue 100 and Weight 1, whatever its key stem. That is 110 records, and only key
            // and ID change between these blocks.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Dress_01";
            signRewardsTemplate.ID = 27;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Dress_02";
            signRewardsTemplate.ID = 28;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // The suffixes in this group go 01, 02, 05, 08, 11, so keys such as "Dress_03" do not
            // exist. Tem("Dress_03") returns null and Lis("Dress_03") returns an empty list.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Dress_05";
            signRewardsTemplate.ID = 29;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Dress_08";
            signRewardsTemplate.ID = 30;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Dress_11";
            signRewardsTemplate.ID = 31;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Makeup_01 to Makeup_17 take IDs 32 to 38, using the suffixes 01, 02, 05, 08, 11, 14,
            // 17. Their Type is "Dress" as well, so comparing Type does not separate them from the
            // clothing records.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Makeup_01";
            signRewardsTemplate.ID = 32;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Makeup_02";
            signRewardsTemplate.ID = 33;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Makeup_05";
            signRewardsTemplate.ID = 34;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Makeup_08";
            signRewardsTemplate.ID = 35;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Makeup_11";
            signRewardsTemplate.ID = 36;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Makeup_14";
            signRewardsTemplate.ID = 37;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Makeup_17";
            signRewardsTemplate.ID = 38;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Hair is the largest stem group: ten records, IDs 39 to 48, with suffixes continuing
            // up to 26. Tem("Hair_26") finds ID 48, while Tem("Hair_27") returns null.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_01";
            signRewardsTemplate.ID = 39;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_02";
            signRewardsTemplate.ID = 40;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_05";
            signRewardsTemplate.ID = 41;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_08";
            signRewardsTemplate.ID = 42;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_11";
            signRewardsTemplate.ID = 43;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_14";
            signRewardsTemplate.ID = 44;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_17";
            signRewardsTemplate.ID = 45;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_20";
            signRewardsTemplate.ID = 46;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_23";
            signRewardsTemplate.ID = 47;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Hair_26";
            signRewardsTemplate.ID = 48;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Earring_01 to Earring_17 take IDs 49 to 55, using the same seven suffixes as the
            // Makeup group.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Earring_01";
            signRewardsTemplate.ID = 49;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Earring_02";
            signRewardsTemplate.ID = 50;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Earring_05";
            signRewardsTemplate.ID = 51;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Earring_08";
            signRewardsTemplate.ID = 52;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Earring_11";
            signRewardsTemplate.ID = 53;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Earring_14";
            signRewardsTemplate.ID = 54;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Earring_17";
            signRewardsTemplate.ID = 55;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // These keys begin with a lowercase "princess_shoe", unlike the "Princess_shirt" and
            // "Princess_coat" groups that follow. Tem("Princess_shoe_01") returns null, and only
            // the lowercase spelling finds ID 56. The group covers IDs 56 to 62.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_shoe_01";
            signRewardsTemplate.ID = 56;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_shoe_02";
            signRewardsTemplate.ID = 57;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_shoe_05";
            signRewardsTemplate.ID = 58;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_shoe_08";
            signRewardsTemplate.ID = 59;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_shoe_11";
            signRewardsTemplate.ID = 60;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_shoe_14";
            signRewardsTemplate.ID = 61;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_shoe_17";
            signRewardsTemplate.ID = 62;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Princess_shirt keys start with a capital P and take IDs 63 to 69. Code that builds
            // keys from one "princess" stem has to switch casing between the shoe, shirt, coat and
            // pants groups.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_shirt_01";
            signRewardsTemplate.ID = 63;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_shirt_02";
            signRewardsTemplate.ID = 64;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_shirt_05";
            signRewardsTemplate.ID = 65;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_shirt_08";
            signRewardsTemplate.ID = 66;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_shirt_11";
            signRewardsTemplate.ID = 67;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_shirt_14";
            signRewardsTemplate.ID = 68;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_shirt_17";
            signRewardsTemplate.ID = 69;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Princess_coat keys are capitalised and take IDs 70 to 76, with suffixes 01 to 17.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_coat_01";
            signRewardsTemplate.ID = 70;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_coat_02";
            signRewardsTemplate.ID = 71;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_coat_05";
            signRewardsTemplate.ID = 72;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_coat_08";
            signRewardsTemplate.ID = 73;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_coat_11";
            signRewardsTemplate.ID = 74;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_coat_14";
            signRewardsTemplate.ID = 75;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Princess_coat_17";
            signRewardsTemplate.ID = 76;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // princess_pants keys go back to a lowercase p and take IDs 77 to 83.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_pants_01";
            signRewardsTemplate.ID = 77;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_pants_02";
            signRewardsTemplate.ID = 78;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_pants_05";
            signRewardsTemplate.ID = 79;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_pants_08";
            signRewardsTemplate.ID = 80;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_pants_11";
            signRewardsTemplate.ID = 81;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_pants_14";
            signRewardsTemplate.ID = 82;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "princess_pants_17";
            signRewardsTemplate.ID = 83;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // The hat group has only four records, IDs 84 to 87, and its suffixes stop at 08, so
            // Tem("hat_11") returns null. The lowercase stem also means Tem("Hat_01") misses.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "hat_01";
            signRewardsTemplate.ID = 84;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "hat_02";
            signRewardsTemplate.ID = 85;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "hat_05";
            signRewardsTemplate.ID = 86;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "hat_08";
            signRewardsTemplate.ID = 87;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Crown_01 to Crown_17 take IDs 88 to 94, using the seven-suffix pattern.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Crown_01";
            signRewardsTemplate.ID = 88;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Crown_02";
            signRewardsTemplate.ID = 89;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Crown_05";
            signRewardsTemplate.ID = 90;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Crown_08";
            signRewardsTemplate.ID = 91;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Crown_11";
            signRewardsTemplate.ID = 92;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Crown_14";
            signRewardsTemplate.ID = 93;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Crown_17";
            signRewardsTemplate.ID = 94;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // The Horse groups start here. Horsecoat has five records, IDs 95 to 99, with suffixes
            // 01, 02, 05, 08, 11.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsecoat_01";
            signRewardsTemplate.ID = 95;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsecoat_02";
            signRewardsTemplate.ID = 96;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsecoat_05";
            signRewardsTemplate.ID = 97;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsecoat_08";
            signRewardsTemplate.ID = 98;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsecoat_11";
            signRewardsTemplate.ID = 99;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Horsehead_01 through Horsehead_11 take IDs 100 to 104. ID 100 is the first
            // three-digit ID, but Tem(100) still builds the key "100" and returns null, because
            // lookups go by key only.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsehead_01";
            signRewardsTemplate.ID = 100;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsehead_02";
            signRewardsTemplate.ID = 101;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsehead_05";
            signRewardsTemplate.ID = 102;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsehead_08";
            signRewardsTemplate.ID = 103;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsehead_11";
            signRewardsTemplate.ID = 104;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Horseeyes has seven records, IDs 105 to 111, reaching suffix 17, while the other
            // Horse groups stop at 11.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseeyes_01";
            signRewardsTemplate.ID = 105;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseeyes_02";
            signRewardsTemplate.ID = 106;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseeyes_05";
            signRewardsTemplate.ID = 107;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseeyes_08";
            signRewardsTemplate.ID = 108;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseeyes_11";
            signRewardsTemplate.ID = 109;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseeyes_14";
            signRewardsTemplate.ID = 110;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseeyes_17";
            signRewardsTemplate.ID = 111;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Horseleg_01 to Horseleg_11 take IDs 112 to 116.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseleg_01";
            signRewardsTemplate.ID = 112;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseleg_02";
            signRewardsTemplate.ID = 113;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseleg_05";
            signRewardsTemplate.ID = 114;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseleg_08";
            signRewardsTemplate.ID = 115;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseleg_11";
            signRewardsTemplate.ID = 116;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Horsemane_01 to Horsemane_11 take IDs 117 to 121.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsemane_01";
            signRewardsTemplate.ID = 117;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsemane_02";
            signRewardsTemplate.ID = 118;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsemane_05";
            signRewardsTemplate.ID = 119;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsemane_08";
            signRewardsTemplate.ID = 120;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsemane_11";
            signRewardsTemplate.ID = 121;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Horsetail_01 to Horsetail_11 take IDs 122 to 126.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetail_01";
            signRewardsTemplate.ID = 122;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetail_02";
            signRewardsTemplate.ID = 123;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetail_05";
            signRewardsTemplate.ID = 124;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetail_08";
            signRewardsTemplate.ID = 125;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetail_11";
            signRewardsTemplate.ID = 126;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // The five Horsetattoo keys take IDs 127 to 131 and mix "back" and "front" in the
            // middle of the key. "Horsetattoo_back_d_01" and "Horsetattoo_front_d_01" share the
            // suffix 01 but are still distinct keys, so both Adds succeed.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetattoo_back_d_01";
            signRewardsTemplate.ID = 127;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetattoo_front_d_01";
            signRewardsTemplate.ID = 128;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetattoo_back_d_03";
            signRewardsTemplate.ID = 129;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetattoo_front_d_04";
            signRewardsTemplate.ID = 130;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horsetattoo_back_d_06";
            signRewardsTemplate.ID = 131;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // Horseskin is the last group, IDs 132 to 136, with suffixes 01 to 11.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseskin_01";
            signRewardsTemplate.ID = 132;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseskin_02";
            signRewardsTemplate.ID = 133;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseskin_05";
            signRewardsTemplate.ID = 134;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseskin_08";
            signRewardsTemplate.ID = 135;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
            // The last record has ID 136, which equals the number of entries because the IDs start
            // at 1 and have no gaps.
            signRewardsTemplate = new SignRewardsTemplate();
            signRewardsTemplate.key = "Horseskin_11";
            signRewardsTemplate.ID = 136;
            signRewardsTemplate.Type = "Dress";
            signRewardsTemplate.Number = 1;
            signRewardsTemplate.CoinValue = 100;
            signRewardsTemplate.Weight = 1;
            msData.Add(signRewardsTemplate.key, signRewardsTemplate);
        }
        // Reached on every call. After the first call the table holds 136 entries, and later calls
        // return the same object without touching it.
        return msData;
    }
    /// <summary>
    /// Exact-key lookup. Each argument is turned into text and the results are joined with ":"
    /// between them, with no trailing ":". The joined string must equal a stored key character for
    /// character. Tem("Coin_05") returns the record with ID 5. Tem("Coin", "05") builds "Coin:05"
    /// and returns null. No key in this table contains ":", so any call with two or more arguments
    /// returns null. Callers must handle a null result.
    /// </summary>
    public static SignRewardsTemplate Tem(params object[] keys)
    {
        // Fills the table first, so Tem can be the first call made. The next line reads keys[0]
        // before any length check: Tem() with no arguments throws IndexOutOfRangeException, and a
        // null first argument throws NullReferenceException.
        Dic();
        //根据具体的主键个数,拼接主键
        StringBuilder strbKey = new StringBuilder(keys[0].ToString());
        // With exactly one argument this test is false, and the key is just that argument's text,
        // for example "Lemon".
        if (keys.Length > 1)
        {
            // Each further argument adds ":" and then its text, so the arguments "a", "b", "c"
            // produce "a:b:c". A null argument after the first throws NullReferenceException when
            // its ToString is called.
            for (int i = 1; i < keys.Length; i++)
            {
                strbKey.Append(":").Append(keys[i].ToString());
            }
        }
        //根据主键得到对应的数据
        SignRewardsTemplate curTemplate;
        // TryGetValue reports a miss instead of throwing KeyNotFoundException, as the indexer
        // would. The default comparer is ordinal and case-sensitive, so Tem("hair_01") misses
        // "Hair_01" and returns null.
        if (msData.TryGetValue(strbKey.ToString(), out curTemplate))
        {
            //找到了
            return curTemplate;
        }
        //没找到
        return null;
    }
}
