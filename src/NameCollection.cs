/// <summary>
/// 人物资源码名
/// </summary>

public class RoleJointName
{
    /// <summary>
    /// Each identifier ends in a word, but its value ends in a digit, so shenti_xiongji holds
    /// "shenti_1". Renaming the identifier leaves the string unchanged, and only the value is seen
    /// at run time.
    /// </summary>
    public const string shenti_xiongji = "shenti_1";
    public const string shenti_fuji = "shenti_2";
    public const string shenti_tunbu = "shenti_3";

    /// <summary>
    /// From here on, each value equals its identifier. Because these are const, C# compiles each
    /// value into every place that reads it.
    /// </summary>
    public const string youshouParent = "youshouParent";
    public const string zuoshouParent = "zuoshouParent";

    public const string youtuiParent = "youtuiParent";
    public const string zuotuiParent = "zuotuiParent";

    public const string youjian = "youjian";
    public const string zuojian = "zuojian";

    public const string youxiaobi = "youxiaobi";
    public const string zuoxiaobi = "zuoxiaobi";

    public const string youdabi = "youdabi";
    public const string zuodabi = "zuodabi";

    public const string youshou = "youshou";
    public const string zuoshou = "zuoshou";

    /// <summary>
    /// tou is the only part in this class without a you/zuo pair.
    /// </summary>
    public const string tou = "tou";

    public const string youxiaotui = "youxiaotui";
    public const string zuoxiaotui = "zuoxiaotui";

    public const string youdatui = "youdatui";
    public const string zuodatui = "zuodatui";
    
    public const string youjiao = "youjiao";
    public const string zuojiao = "zuojiao";



    /// <summary>
    /// The yifu_ prefix exists only in the identifiers. The values match the clothing constants in
    /// RoleAtlasName exactly, but they are separate constants, so editing one set does not update
    /// the other.
    /// </summary>
    public const string yifu_shenti_yifu = "shenti_yifu";
    public const string yifu_kua_yifu = "kua_yifu";
    public const string yifu_zuotui_yifu = "zuotui_yifu";
    public const string yifu_zuobi_yifu = "zuobi_yifu";
    public const string yifu_youtui_yifu = "youtui_yifu";
    public const string yifu_youbi_yifu = "youbi_yifu";
    public const string yifu_tou_yifu = "tou_yifu";

    /// <summary>
    /// Unlike the other names, these six values are upper case.
    /// </summary>
    public const string UP_BODY = "UP_BODY";
    public const string UP_BODY_FUJI = "UP_BODY_FUJI";
    public const string UP_RIGHT_HAND = "UP_RIGHT_HAND";
    public const string UP_LEFT_HAND = "UP_LEFT_HAND";
    public const string UP_RIGHT_LEG = "UP_RIGHT_LEG";
    public const string UP_LEFT_LEG = "UP_LEFT_LEG";
}

public class RoleAtlasName
{
    /// <summary>
    /// Each size tier repeats the same part suffixes with the tier prefix built into the value, so
    /// big_shenti_xiongji is "big_shenti_1". Nothing in this class links the tiers beyond those
    /// shared suffixes.
    /// </summary>
    public const string big_dabi = "big_dabi";
    public const string big_jian = "big_jian";
    public const string big_jiao = "big_jiao";
    public const string big_shou = "big_shou";
    public const string big_tou = "big_tou";
    public const string big_xiaobi = "big_xiaobi";
    public const string big_datui = "big_datui";
    public const string big_xiaotui = "big_xiaotui";
    public const string big_shenti_xiongji = "big_shenti_1"; // 上体核心
    public const string big_shenti_fuji = "big_shenti_2"; // 身体附加
    public const string big_shenti_tunbu = "big_shenti_3"; // 臀部

    /// <summary>
    /// Same eleven suffixes as the big tier, with the middle_ prefix.
    /// </summary>
    public const string middle_dabi = "middle_dabi";
    public const string middle_jian = "middle_jian";
    public const string middle_jiao = "middle_jiao";
    public const string middle_shou = "middle_shou";
    public const string middle_tou = "middle_tou";
    public const string middle_xiaobi = "middle_xiaobi";
    public const string middle_datui = "middle_datui";
    public const string middle_xiaotui = "middle_xiaotui";
    public const string middle_shenti_xiongji = "middle_shenti_1"; // 上体核心
    public const string middle_shenti_fuji = "middle_shenti_2"; // 身体附加
    public const string middle_shenti_tunbu = "middle_shenti_3"; // 臀部

    /// <summary>
    /// The small and mini tiers list datui second. Order has no effect on const values, so the
    /// suffix sets still match the big tier.
    /// </summary>
    public const string small_dabi = "small_dabi";
    public const string small_datui = "small_datui";
    public const string small_jian = "small_jian";
    public const string small_jiao = "small_jiao";
    public const string small_shou = "small_shou";
    public const string small_xiaobi = "small_xiaobi";
    public const string small_xiaotui = "small_xiaotui";
    public const string small_shenti_xiongji = "small_shenti_1"; // 上体核心
    public const string small_shenti_fuji = "small_shenti_2"; // 身体附加
    public const string small_shenti_tunbu = "small_shenti_3"; // 臀部

    /// <summary>
    /// The mini tier completes the four prefixes: big, middle, small and mini.
    /// </summary>
    public const string mini_dabi = "mini_dabi";
    public const string mini_datui = "mini_datui";
    public const string mini_jian = "mini_jian";
    public const string mini_jiao = "mini_jiao";
    public const string mini_shou = "mini_shou";
    public const string mini_xiaobi = "mini_xiaobi";
    public const string mini_xiaotui = "mini_xiaotui";
    public const string mini_shenti_xiongji = "mini_shenti_1"; // 上体核心
    public const string mini_shenti_fuji = "mini_shenti_2"; // 身体附加
    public const string mini_shenti_tunbu = "mini_shenti_3"; // 臀部
    
    

    //衣服
    public const string tou_yifu = "tou_yifu";
    /// <summary>
    /// Clothing names carry no size prefix, unlike the body parts above. tou_yifu above belongs to
    /// this group too.
    /// </summary>
    public const string kua_yifu = "kua_yifu";
    public const string shenti_yifu = "shenti_yifu";
    public const string youbi_yifu = "youbi_yifu";
    public const string youtui_yifu = "youtui_yifu";
    public const string zuobi_yifu = "zuobi_yifu";
    public const string zuotui_yifu = "zuotui_yifu";


  

    
}
