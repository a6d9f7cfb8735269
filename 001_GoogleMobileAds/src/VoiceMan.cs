/*
 * Keeps a catalogue of character voice lines grouped by situation, remembers in PlayerPrefs which
 * lines the player has heard, and plays them through a pool of sixteen AudioSources. The private
 * constructor builds the whole table and then loads the saved heard flags, so the single shared
 * instance is ready on first use. A caller asks PlaySound for a situation. PlaySound finds the
 * VoiceData, picks one VoiceItem, can mark and save it as heard, stops any line by the same
 * character, and passes the resource path to PlaySoundFile. Query methods count total and heard
 * lines per character for progress screens.
 */
using System.Collections;

using UnityEngine;


/// <summary>
/// Singleton: the constructor is private and the only instance sits in _singleInstance, so every
/// caller shares the same played flags, enable flag and AudioSource pool.
/// </summary>
public class VoiceMan
{
    /// <summary>
    /// Used only by PlaySoundDirect. None plays on top of whatever is sounding, CurrentPlaying
    /// gives way to any source that is still playing, and NewPlaying stops every source before
    /// playing.
    /// </summary>
    public enum VoicePriority
    {
        None                = 0,
        CurrentPlaying      = 1,    // 現在プレイ中の方を優先する
        NewPlaying          = 2,    // 新しく再生する方を優先する
    };

    /// <summary>
    /// C# runs static field initializers in textual order, so this instance is built before
    /// _maxPriority further down gets its value of 2. Constructor code must not read _maxPriority,
    /// because it would see 0 there.
    /// </summary>
    static VoiceMan _singleInstance = new VoiceMan();


    /// <summary>
    /// Holds VoiceData objects in the order the constructor adds them. That order decides which
    /// entry GetVoiceData and GetVoiceItemById find first, the order of GetVoiceItemList before
    /// priority grouping, and the order of ids written by SavePlayedList.
    /// </summary>
    ArrayList _voiceDataList;


    // 再生されているSoundSource
    VoiceSource[] _voiceSources = new VoiceSource[16];

    // 音を発生させているゲームオブジェクト
    GameObject _soundPlayerObj;

    // 音を再生しているSoundSourceの配列上のインデックス 
    int _currentSourceIndex;


    /// <summary>
    /// False by default. Only LoadPlayedListFromString and SetEnable change it. While it is false,
    /// PlaySound returns -1 and SavePlayedList writes just "false".
    /// </summary>
    bool    _enablePlayVoice;

    // コンストラクタ
    private VoiceMan()
    {
        // 声データの作成
        _voiceDataList = new ArrayList();
        // Shared scratch variables: each builder below returns either one VoiceData or a list of
        // them, and the constructor appends the results in turn.
        VoiceData voiceData;
        ArrayList itemList;

        // タイトルコールの追加
        itemList = CreateTitleCallVoiceData();
        // Builders that return an ArrayList are flattened into the master list with AddRange, so
        // _voiceDataList holds VoiceData objects directly and never nested lists.
        _voiceDataList.AddRange( itemList );

        // スタートコールの追加
        voiceData = CreateStartVoiceData();
        // CreateStartVoiceData returns a single VoiceData rather than a list, so it is appended
        // with Add; AddRange here would fail because VoiceData is not a collection.
        _voiceDataList.Add( voiceData );

        // ログインボーナスの追加
        itemList = CreateLoginBonusVoiceData();
        _voiceDataList.AddRange( itemList );

        // ジャックポットの追加
        itemList = CreateJackPotVoiceData();
        _voiceDataList.AddRange( itemList );

        // ゲーム中の追加
        itemList = CreateNormalGameVoiceData();
        _voiceDataList.AddRange( itemList );

        // 777当選ボイスの追加
        itemList = Create777HitVoiceData();
        _voiceDataList.AddRange( itemList );

        // BAR当選ボイスの追加
        itemList = CreateBarHitVoiceData();
        _voiceDataList.AddRange( itemList );

        // レベルアップの追加
        itemList = CreateLevelUpVoiceData();
        _voiceDataList.AddRange( itemList );

        // 魔女出現ボイスの追加
        itemList = CreateAttackWitchVoiceData();
        _voiceDataList.AddRange( itemList );

        // 特殊アイテム落下の追加
        itemList = CreateDropSpecialItemVoiceData();
        _voiceDataList.AddRange( itemList );

        // 特殊アイテムGETの追加
        itemList = CreateGetSpecialItemVoiceData();
        _voiceDataList.AddRange( itemList );

        // マジカルプライズ完全制覇の追加
        itemList = CreateCompleteMagicalPrizeVoiceData();
        _voiceDataList.AddRange( itemList );

        // ソウルジェム(卵型)
        itemList = CreateEggSoulGemVoiceData();
        _voiceDataList.AddRange( itemList );

        // バトルモード
        itemList = CreateBattleModeVoiceData();
        _voiceDataList.AddRange( itemList );
        
        // マジック
        itemList = CreateUseItemVoiceData();
        _voiceDataList.AddRange( itemList );
        
        // リーチ演出 まどか
        itemList = CreateMadokaReachVoiceData();
        _voiceDataList.AddRange( itemList );
        
        // リーチ演出 ほむら
        itemList = CreateHomuraReachVoiceData();
        _voiceDataList.AddRange( itemList );
        
        // リーチ演出 マミ
        itemList = CreateMamiReachVoiceData();
        _voiceDataList.AddRange( itemList );
        
        // リーチ演出 杏子
        itemList = CreateKyokoReachVoiceData();
        _voiceDataList.AddRange( itemList );

        // リーチ演出 さやか
        itemList = CreateSayakaReachVoiceData();
        _voiceDataList.AddRange( itemList );

        // スロット全回転演出
        itemList = CreateCubeReachVoiceData();
        _voiceDataList.AddRange( itemList );

        // Has to run after every builder, because it looks up each saved id through
        // GetVoiceItemById. Ids not yet in _voiceDataList would be skipped. It also sets
        // _enablePlayVoice from the saved string.
        LoadPlayedList();

        // ★★★★★２は一番下にあるので、同じ意味になるものは最初から再生済みにしておく
        VoiceItem item;

        // Runs after loading, so ids 11000, 17000 and 20000 always count as heard and are written
        // by the next SavePlayedList. GetVoiceItemById returns null for an unknown id, so each id
        // here must exist in the tables above or the assignment below dereferences null.
        item = GetVoiceItemById( 11000 );
        item._isPlayed = true;

        item = GetVoiceItemById( 17000 );
        item._isPlayed = true;

        item = GetVoiceItemById( 20000 );
        item._isPlayed = true;
    }

    /// <summary>
    /// Always the same object, created when the class is first initialised. Every caller therefore
    /// sees the same heard flags and sound pool.
    /// </summary>
    public static VoiceMan GetInstance()
    {
        return _singleInstance;
    }



    // 最大優先度
    static int _maxPriority = 2;


    // スロット全回転演出
    ArrayList CreateCubeReachVoiceData()
    {
        // Each builder follows one shape: make a fresh item list, add one or more VoiceItems, wrap
        // the list in a VoiceData keyed by a Situation, and collect the VoiceData into the
        // returned list.
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // Ⅰ
        voiceItemList = new ArrayList();

        // VoiceItem arguments throughout this file are two text strings, a path under Resources, a
        // numeric id, the Character cast to int, and a trailing number that is 0, 1 or 2 here. Ids
        // are persisted by SavePlayedList, so they have to stay stable across builds.
        item = new VoiceItem( "スロット全回転演出を見る", "スロット\n全回転演出Ⅰ", "SE/magicalcoin_088A_qb", 88000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        // A one-item list means GetVoiceItem returns this item directly, without consulting
        // _currentIndex or the random pick.
        voiceData = new VoiceData( VoiceData.Situation.ReachCube1, voiceItemList );
        voiceDataList.Add( voiceData );

        // Ⅱ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "スロット全回転演出を見る", "スロット\n全回転演出Ⅱ", "SE/magicalcoin_088B_qb", 88100,
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        // Variant II is a separate Situation, not a second item under ReachCube1, so the caller
        // chooses the variant by passing ReachCube1 or ReachCube2.
        voiceData = new VoiceData( VoiceData.Situation.ReachCube2, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }


    // リーチ演出 さやか
    ArrayList CreateSayakaReachVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // Ⅰ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "さやかのリーチ演出を見る", "リーチ演出\nさやかⅠ", "SE/magicalcoin_087A_madoka", 87000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachSayaka1, voiceItemList );
        voiceDataList.Add( voiceData );

        // Ⅱ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "さやかのリーチ演出を見る", "リーチ演出\nさやかⅡ", "SE/magicalcoin_087B_madoka", 87100,
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachSayaka2, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // Ⅲ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "さやかのリーチ演出を見る", "リーチ演出\nさやかⅢ", "SE/magicalcoin_087C_madoka", 87200,
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachSayaka3, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // Ⅳ
        voiceItemList = new ArrayList();
        
        // Id 87300 is the only item in this group attributed to Character.Sayaka, so it alone
        // contributes to Sayaka's counts from this builder.
        item = new VoiceItem( "さやかのリーチ演出を見る", "リーチ演出\nさやか", "SE/magicalcoin_087D_sayaka", 87300,
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachSayaka4, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }


    // リーチ演出 杏子
    ArrayList CreateKyokoReachVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // Ⅰ
        voiceItemList = new ArrayList();
        
        // Each numbered variant gets its own Situation value (ReachKyoko1 to ReachKyoko4), so
        // which line plays is decided by the caller, not by GetVoiceItem.
        item = new VoiceItem( "杏子のリーチ演出を見る", "リーチ演出\n杏子Ⅰ", "SE/magicalcoin_086A_kyoko", 86000, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachKyoko1, voiceItemList );
        voiceDataList.Add( voiceData );

        // Ⅱ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "杏子のリーチ演出を見る", "リーチ演出\n杏子Ⅱ", "SE/magicalcoin_086B_kyoko", 86100,
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachKyoko2, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // Ⅲ
        voiceItemList = new ArrayList();
        
        // This entry, id 86200, is attributed to Character.Madoka. It counts toward Madoka's
        // totals, and starting another Madoka line stops it, while starting a Kyoko line does not.
        item = new VoiceItem( "杏子のリーチ演出を見る", "リーチ演出\n杏子", "SE/magicalcoin_086C_madoka", 86200,
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachKyoko3, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // Ⅳ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "杏子のリーチ演出を見る", "リーチ演出\n杏子Ⅲ", "SE/magicalcoin_086D_kyoko", 86300,
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachKyoko4, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }


    // リーチ演出 マミ
    ArrayList CreateMamiReachVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // Ⅰ
        voiceItemList = new ArrayList();
        
        // Two variants, ids 85000 and 85100, each the sole item of its own Situation.
        item = new VoiceItem( "マミのリーチ演出を見る", "リーチ演出\nマミⅠ", "SE/magicalcoin_085A_mami", 85000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachMami1, voiceItemList );
        voiceDataList.Add( voiceData );

        // Ⅱ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "マミのリーチ演出を見る", "リーチ演出\nマミⅡ", "SE/magicalcoin_085B_mami", 85100,
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachMami2, voiceItemList );
        voiceDataList.Add( voiceData );

        return voiceDataList;
    }


    // リーチ演出 ほむら
    ArrayList CreateHomuraReachVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // Ⅰ
        voiceItemList = new ArrayList();

        // Five single-item situations, ReachHomura1 to ReachHomura5, with ids stepping by 100 from
        // 84000 to 84400, all under Character.Homura.
        item = new VoiceItem( "ほむらのリーチ演出を見る", "リーチ演出\nほむらⅠ", "SE/magicalcoin_084A_homura", 84000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.ReachHomura1, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // Ⅱ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ほむらのリーチ演出を見る", "リーチ演出\nほむらⅡ", "SE/magicalcoin_084B_homura", 84100,
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.ReachHomura2, voiceItemList );
        voiceDataList.Add( voiceData );

        // Ⅲ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ほむらのリーチ演出を見る", "リーチ演出\nほむらⅢ", "SE/magicalcoin_084C_homura", 84200,
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.ReachHomura3, voiceItemList );
        voiceDataList.Add( voiceData );

        // Ⅳ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ほむらのリーチ演出を見る", "リーチ演出\nほむらⅣ", "SE/magicalcoin_084D_homura", 84300,
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.ReachHomura4, voiceItemList );
        voiceDataList.Add( voiceData );

        // Ⅴ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ほむらのリーチ演出を見る", "リーチ演出\nほむらⅤ", "SE/magicalcoin_084E_homura", 84400,
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.ReachHomura5, voiceItemList );
        voiceDataList.Add( voiceData );

        return voiceDataList;
    }


    // リーチ演出 まどか
    ArrayList CreateMadokaReachVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // Ⅰ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "まどかのリーチ演出を見る", "リーチ演出\nまどかⅠ", "SE/magicalcoin_083A_homura", 83000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachMadoka1, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // Ⅱ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "まどかのリーチ演出を見る", "リーチ演出\nまどかⅡ", "SE/magicalcoin_083B_homura", 83100,
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachMadoka2, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // Ⅲ
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "まどかのリーチ演出を見る", "リーチ演出\nまどか", "SE/magicalcoin_083C_madoka", 83200,
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ReachMadoka3, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }

    
    // マジック
    ArrayList CreateUseItemVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // サイドブロック
        voiceItemList = new ArrayList();

        // One situation per magic kind, ids 73000 to 81000, so each use of a magic can be counted
        // as heard independently.
        item = new VoiceItem( "MAGIC【サイドブロック】を発動させる", "MAGIC【サイ\nドブロック】\n発動", "SE/magicalcoin_073_homura", 73000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItemSideBlock, voiceItemList );
        voiceDataList.Add( voiceData );

        // 台揺らし
        voiceItemList = new ArrayList();

        item = new VoiceItem( "MAGIC【台揺らし】を発動させる", "MAGIC\n【台揺らし】\n発動", "SE/magicalcoin_074_kyoko", 74000, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItemShake, voiceItemList );
        voiceDataList.Add( voiceData );

        // 経験値2倍
        voiceItemList = new ArrayList();

        // The character given here, not the situation, is what StopSpecifiedCharacterSound
        // compares, so this line cuts off any other Homura line still playing.
        item = new VoiceItem( "MAGIC【経験値2倍】を発動させる", "MAGIC\n【経験値2倍】\n発動", "SE/magicalcoin_075_homura", 75000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItemExperience, voiceItemList );
        voiceDataList.Add( voiceData );

        // プッシャー高速化
        voiceItemList  = new ArrayList();

        item = new VoiceItem( "MAGIC【プッシャー高速化】を\n発動させる", "MAGIC\n【プッシャー\n高速化】発動", "SE/magicalcoin_076_mami", 76000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItemPusherSpeedUp, voiceItemList );
        voiceDataList.Add( voiceData );

        // オート連射
        voiceItemList = new ArrayList();

        item = new VoiceItem( "MAGIC【オート連射】を\n発動させる", "MAGIC\n【オート連射】\n発動", "SE/magicalcoin_077_mami", 77000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.UseItemAuto, voiceItemList );
        voiceDataList.Add( voiceData );

        // コイン100枚
        voiceItemList = new ArrayList();

        // Both coin magics belong to Character.Sayaka; playing one while the other sounds stops
        // the earlier one through StopSpecifiedCharacterSound.
        item = new VoiceItem( "MAGIC【コイン100枚】を発動させる", "MAGIC\n【コイン百枚】\n発動", "SE/magicalcoin_078_sayaka", 78000, 
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItemCoin100, voiceItemList );
        voiceDataList.Add( voiceData );

        // コイン1000枚
        voiceItemList = new ArrayList();

        item = new VoiceItem( "MAGIC【コイン1000枚】を発動させる", "MAGIC\n【コイン千枚】\n発動", "SE/magicalcoin_079_sayaka", 79000, 
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItemCoin1000, voiceItemList );
        voiceDataList.Add( voiceData );

        // BAR
        voiceItemList = new ArrayList();

        item = new VoiceItem( "MAGIC【BAR】を発動させる", "MAGIC\n【BAR】発動", "SE/magicalcoin_080_madoka", 80000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItemBar, voiceItemList );
        voiceDataList.Add( voiceData );

        // 777
        voiceItemList = new ArrayList();

        item = new VoiceItem( "MAGIC【777】を発動させる", "MAGIC\n【777】発動", "SE/magicalcoin_081_madoka", 81000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.UseItem777, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }
    

    // バトルモード
    ArrayList CreateBattleModeVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // まどか
        voiceItemList = new ArrayList();
        
        // Unlike most builders, the trailing number in this group varies (2, 1 or 0), so these
        // items do not all share the value that the others carry.
        item = new VoiceItem( "鹿目まどか1(★★★★★)で\nバトルモードに勝利する", "まどか(★5)\nバトルモード\n勝利", "SE/magicalcoin_064_madoka", 64000, 
            (int)VoiceItem.Character.Madoka, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModeWinMadoka, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // まどかver2
        voiceItemList = new ArrayList();
        
        // A second Madoka battle situation with its own id 65000, so both wins are tracked
        // separately.
        item = new VoiceItem( "鹿目まどか2(☆☆☆)で\nバトルモードに勝利する", "まどか(☆3)\nバトルモード\n勝利", "SE/magicalcoin_065_madoka", 65000,
            (int)VoiceItem.Character.Madoka, 1 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.BattleModeWinMadoka2, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // ほむら
        voiceItemList = new ArrayList();

        item = new VoiceItem( "暁美ほむら1(★★★★)で\nバトルモードに勝利する", "ほむら(★4)\nバトルモード\n勝利", "SE/magicalcoin_066_homura", 66000,
            (int)VoiceItem.Character.Homura, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModeWinHomura, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // ほむらver2
        voiceItemList = new ArrayList();

        item = new VoiceItem( "暁美ほむら2(☆☆)で\nバトルモードに勝利する", "ほむら(☆2)\nバトルモード\n勝利", "SE/magicalcoin_067_homura", 67000,
            (int)VoiceItem.Character.Homura, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModeWinHomura2, voiceItemList );
        voiceDataList.Add( voiceData );

        // マミ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "巴マミ(★★)で\nバトルモードに勝利する", "マミ(★2)\nバトルモード\n勝利", "SE/magicalcoin_068_mami", 68000,
            (int)VoiceItem.Character.Mami, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModeWinMami, voiceItemList );
        voiceDataList.Add( voiceData );

        // 杏子
        voiceItemList = new ArrayList();

        item = new VoiceItem( "佐倉杏子(★★★)で\nバトルモードに勝利する", "杏子(★3)\nバトルモード\n勝利", "SE/magicalcoin_069_kyoko", 69000,
            (int)VoiceItem.Character.Kyoko, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModeWinKyoko, voiceItemList );
        voiceDataList.Add( voiceData );

        // さやか
        voiceItemList = new ArrayList();

        // The lowest-ranked battle win carries trailing 0 while the other character wins carry 2
        // or 1.
        item = new VoiceItem( "美樹さやか(★)で\nバトルモードに勝利する", "さやか(★)\nバトルモード\n勝利", "SE/magicalcoin_070_sayaka", 70000,
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModeWinSayaka, voiceItemList );
        voiceDataList.Add( voiceData );

        // パーフェクトクリア
        voiceItemList = new ArrayList();

        item = new VoiceItem( "バトルモードで最終バトルに勝利する", "バトルモード\n最終バトル\n勝利", "SE/magicalcoin_071_madoka", 71000,
            (int)VoiceItem.Character.Madoka, 1 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModePerfect, voiceItemList );
        voiceDataList.Add( voiceData );

        // 敗北
        voiceItemList = new ArrayList();

        // The defeat line is attributed to Character.Cube, so it interrupts only other Cube lines.
        item = new VoiceItem( "バトルモードで敗北する", "バトルモード\n敗北", "SE/magicalcoin_072_qb", 72000,
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.BattleModeLost, voiceItemList );
        voiceDataList.Add( voiceData );

        return voiceDataList;
    }


    // ソウルジェム(卵型)
    ArrayList CreateEggSoulGemVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // まどか
        voiceItemList = new ArrayList();

        // Five egg soul gem situations, one per character, ids 58000 to 62000; each VoiceData
        // holds a single item.
        item = new VoiceItem( "ソウルジェム(卵型)をGETする", "ソウルジェム\n(卵型)GET", "SE/magicalcoin_058_madoka", 58000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeEggMadoka, voiceItemList );
        voiceDataList.Add( voiceData );

        // ほむら
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ソウルジェム(卵型)をGETする", "ソウルジェム\n(卵型)GET", "SE/magicalcoin_059_homura", 59000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeEggHomura, voiceItemList );
        voiceDataList.Add( voiceData );

        // マミ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ソウルジェム(卵型)をGETする", "ソウルジェム\n(卵型)GET", "SE/magicalcoin_060_mami", 60000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );

        // The Situation identifier is used exactly as declared in VoiceData; it must match that
        // enum member for this to compile.
        voiceData = new VoiceData( VoiceData.Situation.GetSpeicalItemMagicalPrizeEggMami, voiceItemList );
        voiceDataList.Add( voiceData );

        // 杏子
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ソウルジェム(卵型)をGETする", "ソウルジェム\n(卵型)GET", "SE/magicalcoin_061_kyoko", 61000, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeEggKyoko, voiceItemList );
        voiceDataList.Add( voiceData );

        // さやか
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ソウルジェム(卵型)をGETする", "ソウルジェム\n(卵型)GET", "SE/magicalcoin_062_sayaka", 62000, 
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeEggSayaka, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }


    // マジカルプライズ完全制覇
    ArrayList CreateCompleteMagicalPrizeVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // まどか
        voiceItemList = new ArrayList();

        // All five completion lines carry trailing 2, and their second text string is identical,
        // so only the first string and the id tell them apart.
        item = new VoiceItem( "まどかのマジカルプライズを\n2種ともLv5にする", "MagicalPrize\nレベルアップ", "SE/magicalcoin_053_madoka", 53000, 
            (int)VoiceItem.Character.Madoka, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.MagicalPrizeCompleteMadoka, voiceItemList );
        voiceDataList.Add( voiceData );

        // ほむら
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ほむらのマジカルプライズを\n2種ともLv5にする", "MagicalPrize\nレベルアップ", "SE/magicalcoin_054_homura", 54000, 
            (int)VoiceItem.Character.Homura, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.MagicalPrizeCompleteHomura, voiceItemList );
        voiceDataList.Add( voiceData );

        // マミ
        voiceItemList = new ArrayList();

        item = new VoiceItem( "マミのマジカルプライズを\n2種ともLv5にする", "MagicalPrize\nレベルアップ", "SE/magicalcoin_055_mami", 55000, 
            (int)VoiceItem.Character.Mami, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.MagicalPrizeCompleteMami, voiceItemList );
        voiceDataList.Add( voiceData );

        // 杏子
        voiceItemList = new ArrayList();

        item = new VoiceItem( "杏子のマジカルプライズを\n2種ともLv5にする", "MagicalPrize\nレベルアップ", "SE/magicalcoin_056_kyoko", 56000, 
            (int)VoiceItem.Character.Kyoko, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.MagicalPrizeCompleteKyoko, voiceItemList );
        voiceDataList.Add( voiceData );

        // さやか
        voiceItemList = new ArrayList();

        item = new VoiceItem( "さやかのマジカルプライズを\n2種ともLv5にする", "MagicalPrize\nレベルアップ", "SE/magicalcoin_057_sayaka", 57000, 
            (int)VoiceItem.Character.Sayaka, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.MagicalPrizeCompleteSayaka, voiceItemList );
        voiceDataList.Add( voiceData );

        
        return voiceDataList;
    }

    // 特殊アイテムGET
    ArrayList CreateGetSpecialItemVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // グリーフシード
        voiceItemList = new ArrayList();

        // First of eleven single-item situations in this builder; the ids run from 41000 to 52000
        // in steps of 1000.
        item = new VoiceItem( "グリーフシードをGETする", "グリーフ\nシードGET", "SE/magicalcoin_041_madoka", 41000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemGrifSeed, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // 10枚コイン束
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "10枚コイン束をGETする", "10枚コイン束\nGET", "SE/magicalcoin_042_madoka", 42000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItem10Coin, voiceItemList );
        voiceDataList.Add( voiceData );

        // マジカルプライズ(ソウルジェム)
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "ソウルジェム(変身時)をGETする", "ソウルジェム\n(変身時)GET", "SE/magicalcoin_043_madoka", 43000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeMadoka, voiceItemList );
        voiceDataList.Add( voiceData );

        // No separate heading for the next four; each is another character's soul gem pickup,
        // built the same way as the one above.
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "ソウルジェム(変身時)をGETする", "ソウルジェム\n(変身時)GET", "SE/magicalcoin_044_homura", 44000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeHomura, voiceItemList );
        voiceDataList.Add( voiceData );

        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "ソウルジェム(変身時)をGETする", "ソウルジェム\n(変身時)GET", "SE/magicalcoin_045_mami", 45000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpeicalItemMagicalPrizeMami, voiceItemList );
        voiceDataList.Add( voiceData );

        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "ソウルジェム(変身時)をGETする", "ソウルジェム\n(変身時)GET", "SE/magicalcoin_046_kyoko", 46000, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeKyoko, voiceItemList );
        voiceDataList.Add( voiceData );

        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "ソウルジェム(変身時)をGETする", "ソウルジェム\n(変身時)GET", "SE/magicalcoin_047_sayaka", 47000, 
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeSayaka, voiceItemList );
        voiceDataList.Add( voiceData );

        
        // MaginalPrize武器
        voiceItemList = new ArrayList();
        
        // Weapon pickups, one per character, ids 48000 to 52000.
        item = new VoiceItem( "まどかの弓をGETする", "まどかの弓\nGET", "SE/magicalcoin_048_madoka", 48000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponMadoka, voiceItemList );
        voiceDataList.Add( voiceData );
        
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "ほむらの盾をGETする", "ほむらの盾\nGET", "SE/magicalcoin_049_homura", 49000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponHomura, voiceItemList );
        voiceDataList.Add( voiceData );

        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "マミのマスケット銃をGETする", "マミの\nマスケット銃\nGET", "SE/magicalcoin_050_mami", 50000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponMami, voiceItemList );
        voiceDataList.Add( voiceData );

        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "杏子の槍をGETする", "杏子の槍\nGET", "SE/magicalcoin_051_kyoko", 51000, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponKyoko, voiceItemList );
        voiceDataList.Add( voiceData );

        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "さやかの剣をGETする", "さやかの剣\nGET", "SE/magicalcoin_052_sayaka", 52000, 
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.GetSpeicalItemMagicalPrizeWeaponSayaka, voiceItemList );
        voiceDataList.Add( voiceData );

        
        return voiceDataList;
    }


    // 特殊アイテムドロップ
    ArrayList CreateDropSpecialItemVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // キュビーBASE
        voiceItemList = new ArrayList();
        
        // Single-item situation DropSpecialItemCube, id 32000, under Character.Cube.
        item = new VoiceItem( "スロットでキュゥべえを揃える", "スロット\n【キュゥべえ】\n当選", "SE/magicalcoin_032_qb", 32000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.DropSpecialItemCube, voiceItemList );
        voiceDataList.Add( voiceData );


        // キュビー特殊アイテムドロップ時
        voiceItemList = new ArrayList();

        // Five variants share one Situation, DropSpecialItemHit. This is one of the few places
        // where GetVoiceItem has to choose, either stepping through with _currentIndex or picking
        // at random, depending on how the VoiceData is set up.
        item = new VoiceItem( "キュゥべえにコインをヒットさせる", "キュゥべえ\nコインヒット\nⅠ", "SE/magicalcoin_033A_qb", 33000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "キュゥべえにコインをヒットさせる", "キュゥべえ\nコインヒット\nⅡ", "SE/magicalcoin_033B_qb", 33100, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "キュゥべえにコインをヒットさせる", "キュゥべえ\nコインヒット\nⅢ", "SE/magicalcoin_033C_qb", 33200, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "キュゥべえにコインをヒットさせる", "キュゥべえ\nコインヒット\nⅣ", "SE/magicalcoin_033D_qb", 33300, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "キュゥべえにコインをヒットさせる", "キュゥべえ\nコインヒット\nⅤ", "SE/magicalcoin_033E_qb", 33400, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.DropSpecialItemHit, voiceItemList );
        voiceDataList.Add( voiceData );

        // キュゥべえ退場時
        voiceItemList = new ArrayList();
        
        // Two variants under CubeIsDown, ids 34000 and 34100, chosen by GetVoiceItem like the
        // group above.
        item = new VoiceItem( "キュゥべえを5回倒す", "キュゥべえ\n力尽きるⅠ", "SE/magicalcoin_034A_qb", 34000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        item = new VoiceItem( "キュゥべえを5回倒す", "キュゥべえ\n力尽きるⅡ", "SE/magicalcoin_034B_qb", 34100, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.CubeIsDown, voiceItemList );
        voiceDataList.Add( voiceData );
        
        // キュゥべえ復活時
        voiceItemList = new ArrayList();
        
        // Single item with trailing 2; unlike the Cube lines above it.
        item = new VoiceItem( "キュゥべえを10回倒す", "キュゥべえ\n復活", "SE/magicalcoin_035_qb", 35000, 
            (int)VoiceItem.Character.Cube, 2 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.CubeIsRevive, voiceItemList );
        voiceDataList.Add( voiceData );


        // グリーフシードドロップ時
        voiceItemList = new ArrayList();
        
        // Attributed to Character.Homura with trailing 2, so it sits with the higher-valued items
        // when GetVoiceItemList groups Homura's lines.
        item = new VoiceItem( "全ての魔女を倒す", "グリーフシード\n出現", "SE/magicalcoin_036_homura", 36000, 
            (int)VoiceItem.Character.Homura, 2 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.DropSpecialItemGrifSeed, voiceItemList );
        voiceDataList.Add( voiceData );
        

        // 10枚コイン束ドロップ時
        voiceItemList = new ArrayList();
        
        // Remaining drop lines are single items; ids 37000 to 40000.
        item = new VoiceItem( "10枚コイン束を出現させる", "10枚コイン束\n出現", "SE/magicalcoin_037_madoka", 37000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.DropSpecialItem10Coin, voiceItemList );
        voiceDataList.Add( voiceData );


        // MagicalPrize(武器)ドロップ時
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "マジカルプライズ(武器)を出現させる", "MagicalPrize\n武器\n出現", "SE/magicalcoin_038_homura", 38000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.DropSpecialItemMagicalPrize, voiceItemList );
        voiceDataList.Add( voiceData );
        

        // MagicalPrize(ソウルジェム)ドロップ時
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "マジカルプライズ(ソウルジェム)を\n出現させる", "MagicalPrize\nソウルジェム\n出現", "SE/magicalcoin_039_homura", 39000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );
        
        // Situation identifier used as declared in VoiceData.
        voiceData = new VoiceData( VoiceData.Situation.DropSpeicalItemSoulGem, voiceItemList );
        voiceDataList.Add( voiceData );
        

        // ソウルジェム(卵型)ドロップ時
        voiceItemList = new ArrayList();
        
        item = new VoiceItem( "ソウルジェム(卵型)を出現させる", "ソウルジェム\n(卵型)出現", "SE/magicalcoin_040_madoka", 40000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.DropSpecialItemEggSoulGem, voiceItemList );
        voiceDataList.Add( voiceData );

        
        return voiceDataList;
    }

    // 魔女出現
    ArrayList CreateAttackWitchVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;
        
        voiceItemList = new ArrayList();
        
        // The only item in this builder, with trailing 1, under Character.Cube.
        item = new VoiceItem( "魔女を出現させる", "魔女出現", "SE/magicalcoin_031_qb", 31000, 
            (int)VoiceItem.Character.Cube, 1 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.WitchIsAppeared, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }


    // レベルアップ
    ArrayList CreateLevelUpVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;
        
        voiceItemList = new ArrayList();
        
        // Only one level-up line exists, recorded under Situation.LevelUpMadoka.
        item = new VoiceItem( "レベルアップ", "レベルアップ", "SE/magicalcoin_030_madoka", 30000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.LevelUpMadoka, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }


    // BAR当選
    ArrayList CreateBarHitVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // ベース
        voiceItemList = new ArrayList();
        
        // Situation name HitBarMadoke is used exactly as declared in VoiceData.
        item = new VoiceItem( "スロットでBARを当てる", "スロット\nBAR当選", "SE/magicalcoin_028_madoka", 28000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.HitBarMadoke, voiceItemList );
        voiceDataList.Add( voiceData );


        // キュビー
        voiceItemList = new ArrayList();
        
        // A separate situation for the Cube version, so callers pick it directly rather than
        // through random choice.
        item = new VoiceItem( "BARを当てる", "BAR当選", "SE/magicalcoin_029_qb", 29000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.HitBarCube, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }


    // 777当選
    ArrayList Create777HitVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // ベース
        voiceItemList = new ArrayList();
        
        // Base 777 line under Character.Madoka, id 26000.
        item = new VoiceItem( "スロットで777を当てる", "スロット\n777当選", "SE/magicalcoin_026_madoka", 26000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.Hit777, voiceItemList );
        voiceDataList.Add( voiceData );


        // キュビー
        voiceItemList = new ArrayList();
        
        // Cube variant is keyed to Hit777CubeDown, a situation separate from Hit777.
        item = new VoiceItem( "777を当てる", "777当選", "SE/magicalcoin_027_qb", 27000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.Hit777CubeDown, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }
    


    // ゲーム中
    ArrayList CreateNormalGameVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // DropSpecialItem
        voiceItemList = new ArrayList();
        
        // Two variants under DropSpecialItem, ids 21000 and 21100, both Cube, selected by
        // GetVoiceItem.
        item = new VoiceItem( "特殊アイテムを脇に落下させる", "特殊アイテム\n脇に落下Ⅰ", "SE/magicalcoin_021A_qb", 21000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        item = new VoiceItem( "特殊アイテムを脇に落下させる", "特殊アイテム\n脇に落下Ⅱ", "SE/magicalcoin_021B_qb", 21100, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.DropSpecialItem, voiceItemList );
        voiceDataList.Add( voiceData );

        
        // ShakeAlert
        voiceItemList = new ArrayList();
        
        // Single alert line, id 22000.
        item = new VoiceItem( "台揺らしの上限回数を超えて揺らす", "台揺らし回数\n上限アラート", "SE/magicalcoin_022_qb", 22000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.ShakeAlert, voiceItemList );
        voiceDataList.Add( voiceData );

        
        // CoinAlert Cube
        voiceItemList = new ArrayList();
        
        // CoinAlertCube holds one Cube item and one Madoka item. Whichever GetVoiceItem picks
        // decides which character's playing line is stopped before playback.
        item = new VoiceItem( "プールコイン0枚アラートを表示する", "コイン0枚\nアラート", "SE/magicalcoin_023_qb", 23000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );
        
        item = new VoiceItem( "プールコイン0枚アラートを表示する", "プールコイン\n0枚アラート", "SE/magicalcoin_024_madoka", 24000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.CoinAlertCube, voiceItemList );
        voiceDataList.Add( voiceData );


        // Bonus まどか
        voiceItemList = new ArrayList();
        
        // One line for a successful bonus input, id 25000.
        item = new VoiceItem( "ボーナス入力を成功させる", "ボーナス\n入力成功", "SE/magicalcoin_025_madoka", 25000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );
        
        voiceData = new VoiceData( VoiceData.Situation.BonusMadoka, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }



    // ジャックポット
    ArrayList CreateJackPotVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // ★★★★★
        // ジャックポットはずれ　Madoka
        voiceItemList = new ArrayList();

        // Miss screens get one situation per character, ids 12000 to 16000.
        item = new VoiceItem( "まどかのジャックポット\nはずれ画面を見る！", "JACKPOT\nはずれ", "SE/magicalcoin_012_madoka", 12000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotSukaMemberMadoka, voiceItemList );
        voiceDataList.Add( voiceData );


        // ★★★★はずれ　Homura
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ほむらのジャックポット\nはずれ画面を見る", "JACKPOT\nはずれ", "SE/magicalcoin_013_homura", 13000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotSukaMemberHomura, voiceItemList );
        voiceDataList.Add( voiceData );


        // ★★★はずれ　Mami
        voiceItemList = new ArrayList();

        item = new VoiceItem( "マミのジャックポット\nはずれ画面を見る", "JACKPOT\nはずれ", "SE/magicalcoin_014_mami", 14000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotSukaMemberMami, voiceItemList );
        voiceDataList.Add( voiceData );


        // ★★はずれ　Kyoko
        voiceItemList = new ArrayList();

        item = new VoiceItem( "杏子のジャックポット\nはずれ画面を見る", "JACKPOT\nはずれ", "SE/magicalcoin_015_kyoko", 15000, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotSukaMemberKyoko, voiceItemList );
        voiceDataList.Add( voiceData );


        // ★はずれ　Sayaka
        voiceItemList = new ArrayList();

        item = new VoiceItem( "さやかのジャックポット\nはずれ画面を見る", "JackPot\n外れ", "SE/magicalcoin_016_sayaka", 16000, 
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotSukaMemberSayaka, voiceItemList );
        voiceDataList.Add( voiceData );


        // ★★★★★２
        // ジャックポット当選
        voiceItemList = new ArrayList();

        // Id 17000 is forced to heard in the constructor after loading, so this line never holds
        // back completion checks.
        item = new VoiceItem( "ジャックポット当選画面を見る", "JACKPOT\n当選", "SE/magicalcoin_017_madoka", 17000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotHitMadoka, voiceItemList );
        voiceDataList.Add( voiceData );


        // キュビー
        voiceItemList = new ArrayList();

        // Explanation line for the jackpot, Cube, id 18000.
        item = new VoiceItem( "ジャックポットの説明画面を見る", "JACKPOT\n説明", "SE/magicalcoin_018_qb", 18000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotExplain, voiceItemList );
        voiceDataList.Add( voiceData );


        // ジャックポットはずれ　キュビー
        voiceItemList = new ArrayList();

        // A separate Cube miss line from the per-character ones above, under JackPotSuka.
        item = new VoiceItem( "ジャックポットのはずれ画面を見る", "JACKPOT\nはずれ", "SE/magicalcoin_019_qb", 19000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotSuka, voiceItemList );
        voiceDataList.Add( voiceData );


        // ジャックポット当選　キュビー
        voiceItemList = new ArrayList();

        // Id 20000 is also forced to heard in the constructor.
        item = new VoiceItem( "ジャックポット当たり画面", "JACKPOT\n当選", "SE/magicalcoin_020_qb", 20000, 
            (int)VoiceItem.Character.Cube, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.JackPotHitCube, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }
    

    
    // ログインボーナス
    ArrayList CreateLoginBonusVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // 1日目
        voiceItemList = new ArrayList();

        // Login lines are all Madoka, ids 8000 to 11000, each its own situation.
        item = new VoiceItem( "ログインボーナス1日目をGET", "ログイン\nボーナス\n1日目", "SE/magicalcoin_008_madoka", 8000,
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.LoginBonus1stDay, voiceItemList );
        voiceDataList.Add( voiceData );

        // 2日目以降
        voiceItemList = new ArrayList();

        item = new VoiceItem( "ログインボーナス2日目をGET", "ログイン\nボーナス\n2日目以降", "SE/magicalcoin_009_madoka", 9000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.LoginEveryDay, voiceItemList );
        voiceDataList.Add( voiceData );

        
        // ★★★★★２
        // 10日連続
        voiceItemList = new ArrayList();
        
        // Trailing 2 here, unlike the other login lines.
        item = new VoiceItem( "10日連続ログインを達成", "10日連続\nログイン", "SE/magicalcoin_010_madoka", 10000, 
            (int)VoiceItem.Character.Madoka, 2 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.Login10Day, voiceItemList );
        voiceDataList.Add( voiceData );


        // 30日ぶり
        voiceItemList = new ArrayList();
        
        // Id 11000 is the third id the constructor forces to heard.
        item = new VoiceItem( "30日ぶりにログインする", "30日ぶり\nログイン", "SE/magicalcoin_011_madoka", 11000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        voiceData = new VoiceData( VoiceData.Situation.LoginLongTime, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }

    
    // タイトルコール
    ArrayList CreateTitleCallVoiceData()
    {
        ArrayList voiceDataList = new ArrayList();
        VoiceData voiceData;
        ArrayList voiceItemList;
        VoiceItem item;

        // ★★★★★
        // Madoka
        voiceItemList = new ArrayList();

        // All five title calls share one Situation, TitleCall, ids 1000 to 1400 in steps of 100.
        // PlaySound saves the chosen id, and TitleCallIdToStartCallId maps exactly these five ids.
        item = new VoiceItem( "まどかのタイトルコールを聞く", "タイトル\nコール", "SE/magicalcoin_001_madoka", 1000, 
            (int)VoiceItem.Character.Madoka, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "ほむらのタイトルコールを聞く", "タイトル\nコール", "SE/magicalcoin_001_homura", 1100, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "マミのタイトルコールを聞く", "タイトル\nコール", "SE/magicalcoin_001_mami", 1200, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "杏子のタイトルコールを聞く", "タイトル\nコール", "SE/magicalcoin_001_kyoko", 1300, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( item );

        item = new VoiceItem( "さやかのタイトルコールを聞く！", "タイトル\nコール", "SE/magicalcoin_001_sayaka", 1400, 
            (int)VoiceItem.Character.Sayaka, 0 );
        voiceItemList.Add( item );

        // Because five items share this VoiceData, GetVoiceItem's sequence or random choice
        // decides which character greets the player.
        voiceData = new VoiceData( VoiceData.Situation.TitleCall, voiceItemList );
        voiceDataList.Add( voiceData );
        
        return voiceDataList;
    }

    
    // スタートコール
    VoiceData CreateStartVoiceData()
    {
        // Builds a single VoiceData with six items rather than a list, which is why the
        // constructor uses Add for it.
        VoiceData voiceData;
        ArrayList voiceItemList = new ArrayList();
        VoiceItem voiceItem;

        // ★★★★★
        // Madoka
        voiceItem = new VoiceItem( "まどかのスタートコールを聞く", "スタート\n押したとき", "SE/magicalcoin_002_madoka", 2000, 
            (int)VoiceItem.Character.Madoka, 0 );
        // Id 2000 is the start line that TitleCallIdToStartCallId returns after title id 1000.
        voiceItemList.Add( voiceItem );
        
        // Homura
        voiceItem = new VoiceItem( "ほむらのスタートコールを聞く", "スタート\n押したとき", "SE/magicalcoin_003_homura", 3000, 
            (int)VoiceItem.Character.Homura, 0 );
        voiceItemList.Add( voiceItem );

        // Mami
        voiceItem = new VoiceItem( "マミのスタートコールを聞く", "スタート\n押したとき", "SE/magicalcoin_004_mami", 4000, 
            (int)VoiceItem.Character.Mami, 0 );
        voiceItemList.Add( voiceItem );

        // Sayaka
        voiceItem = new VoiceItem( "さやかのスタートコールを聞く", "スタート\n押したとき", "SE/magicalcoin_006_sayaka", 5000, 
            (int)VoiceItem.Character.Sayaka, 0 );
        // The file numbers and ids cross here: the Sayaka line has id 5000 with file 006 and the
        // Kyoko line below has id 6000 with file 005. TitleCallIdToStartCallId maps 1400 to 5000
        // and 1300 to 6000, so each character still gets their own start line.
        voiceItemList.Add( voiceItem );
        
        // Kyoko
        voiceItem = new VoiceItem( "杏子のスタートコールを聞く", "スタート\n押したとき", "SE/magicalcoin_005_kyoko", 6000, 
            (int)VoiceItem.Character.Kyoko, 0 );
        voiceItemList.Add( voiceItem );

        // キュゥべえ
        voiceItem = new VoiceItem( "キュゥべえのスタートコールを聞く ", "スタート\n押したとき", "SE/magicalcoin_007_qb", 7000, 
            (int)VoiceItem.Character.Cube, 0 );
        // Id 7000 is both the one-in-twenty random start line and the fallback when no title call
        // id has been saved.
        voiceItemList.Add( voiceItem );

        // PlaySound resolves Start by id through GetVoiceItemById, not through this VoiceData's
        // item selection, so doCheck does not mark start lines as heard on that path.
        voiceData = new VoiceData( VoiceData.Situation.Start, voiceItemList );
        
        return voiceData;
    }



    // 声項目１つ取得　※声項目が複数指定されていたら、順番指定かランダムで選ぶ
    public VoiceItem GetVoiceItem( VoiceData voiceData )
    {
        // A null VoiceData, as GetVoiceData returns for an unknown situation, gives null rather
        // than an exception.
        if( voiceData == null )
        {
            return null;
        }

        // The list comes from VoiceData and may be null; that case also yields null.
        ArrayList voiceItemList = voiceData.GetAllVoiceItemList();
        if( voiceItemList == null )
        {
            return null;
        }

        // 1つしか指定されていなかったら、それをそのまま返す
        if( voiceItemList.Count == 1 )
        {
            // １つしか指定がなければ、そのまま返す
            return voiceItemList[0] as VoiceItem;
        }


        // 複数指定されている場合は、最初からかランダムかで分ける
        if( voiceData._currentIndex != -1 )
        {
            // インデックスが項目数を超えてしまった場合は最初に戻す
            if( voiceData._currentIndex >= voiceItemList.Count )
            {
                // Wraps around: with five items and _currentIndex 5, the index becomes 0 and the
                // first item is returned. This method reads and may reset the index but does not
                // advance it.
                voiceData._currentIndex = 0;
            }
            
            // Reached when _currentIndex is not -1, meaning the VoiceData uses sequential choice
            // rather than random choice.
            return voiceItemList[ voiceData._currentIndex ] as VoiceItem;
        }


        // 最初からではないので、
        // 登録された声項目の数から、ランダムにする
        int maxCount = voiceItemList.Count;
        // The int overload of Random.Range excludes its upper bound. With five items it yields 0
        // to 4, so every index is valid and equally likely.
        int targetSituationVoiceCount = UnityEngine.Random.Range( 0, maxCount );

        return voiceItemList[ targetSituationVoiceCount ] as VoiceItem;
    }



    // 声データ取得
    public VoiceData GetVoiceData( VoiceData.Situation situation )
    {
        // Linear scan in constructor order. If two VoiceData shared a situation, the first one
        // added would always win.
        foreach( VoiceData voiceData in _voiceDataList )
        {
            if( voiceData._situation == situation )
            {
                // 見つかった
                return voiceData;
            }
        }
        
        // 見つからなかった
        return null;
    }



    // 引数シチュエーションの声項目を返す
    public VoiceItem GetFileName( VoiceData.Situation situation, bool doCheck )
    {
        string fileName = null;
        

        // シチュエーションが一致する声データを取得
        VoiceData voiceData;
        // An unknown situation returns null quietly, with no log. PlaySound turns that into -1.
        voiceData = GetVoiceData( situation );
        if( voiceData == null )
        {
            return null;
        }


        VoiceItem voiceItem;
        // Picks one item by the sequential or random rule in GetVoiceItem.
        voiceItem = GetVoiceItem( voiceData );
        if( voiceItem == null)
        {
            // Logged only when the situation exists but no item could be chosen, for example when
            // its item list is null.
            Debug.LogError( "VoiceItem is not found!! - " + situation );
            return null;
        }


        // チェックにしておく
        if( doCheck )
        {
            // Saves only on the first hearing, so replaying a line already heard causes no
            // PlayerPrefs write.
            if( voiceItem._isPlayed == false )
            {
                voiceItem._isPlayed = true;
                
                // SavePlayedList writes only "false" while voices are disabled. PlaySound reaches
                // this point only when they are enabled, but other callers of GetFileName may not.
                SavePlayedList();
            }
        }
        
        // Despite the method name, the result is the VoiceItem itself; callers read _fileName from
        // it.
        return voiceItem;
    }
    

    // 引数シチュエーションのファイル名の文字列リストを返す
    public ArrayList GetAllFileNames( VoiceData.Situation situation )
    {
        // Returns every path for the situation in list order, regardless of heard state, and does
        // not change _currentIndex.
        ArrayList nameList = new ArrayList();

        VoiceData voiceData = GetVoiceData( situation );
        if( voiceData == null )
        {
            // Unlike the empty case, a missing situation gives null, so callers must check before
            // iterating.
            Debug.LogError( "VoiceData is not found!! - " + situation );
            return null;
        }


        ArrayList voiceItemList = voiceData.GetAllVoiceItemList();
        // Each element is cast to VoiceItem by the foreach; the list must contain only VoiceItems.
        foreach( VoiceItem voiceItem in voiceItemList )
        {
            nameList.Add( voiceItem._fileName );
        }
        
        return nameList;
    }
    
    
    // チェックをつける
    public void DoCheck( VoiceData.Situation situation )
    {
        // No null check: the situation must exist in the table, or CheckAll is called on null.
        VoiceData voiceData = GetVoiceData( situation );
        // Marking is delegated to VoiceData.CheckAll; persisting follows right after, so the heard
        // state survives a restart.
        voiceData.CheckAll();
        SavePlayedList();
    }


    // 音を再生する
    // 再生したVoiceSourceのインデックスを返す
    public int PlaySound( VoiceData.Situation situation, bool doCheck = true  )
    {
        // 声を再生しない設定になっていたらなにもしない
        if( _enablePlayVoice == false )
        {
            // The saved enable flag is checked first; until SetEnable or a saved "true" turns it
            // on, nothing plays and nothing is marked heard.
            return -1;
        }
        // A second, independent switch from the game's setup screen; either one being off blocks
        // playback.
        if( Global.GetSetupState( GL_SETUP_STATE_TYPE.VOICE ) == (int)eSetup.NONEACTIVE )
        {
            return -1;
        }
        
        string fileName;
        VoiceItem targetItem;

        // Start call is chosen by the character of the last saved title call instead of by the
        // Start VoiceData's own selection.
        if( situation == VoiceData.Situation.Start )
        {
            // Start ボイス再生の場合
            int titleCallCharacterId = LoadtitleCallCharacterId();
            // Example: a saved title id of 1100 gives 3000 most of the time, and 7000 when the
            // one-in-twenty roll hits.
            int startCallId = TitleCallIdToStartCallId( titleCallCharacterId );

            // 再生する声IDからファイル名に変換
            targetItem = GetVoiceItemById( startCallId );
            // An id with no matching item gives -1; all ids returned by the mapping exist in
            // CreateStartVoiceData.
            if( targetItem == null )
            {
                return -1;
            }
            
            // The Start path ignores doCheck, so start lines are never marked heard here.
            fileName = targetItem._fileName;
            
            if( fileName == null )
            {
                // ファイル名の登録がなかった場合
                return -1;
            }
        }
        else
        {
            // 声を再生する際には再生する声アイテムを取得し、必要に応じてチェックする
            targetItem = GetFileName( situation, doCheck );
            // GetFileName also marks the line heard and saves when doCheck is true, which is the
            // default.
            if( targetItem == null )
            {
                return -1;
            }

            fileName = targetItem._fileName;
            if( fileName == null )
            {
                // ファイル名の登録がなかった場合
                return -1;
            }

            // タイトルコールの場合は保存しておく
            if( situation == VoiceData.Situation.TitleCall )
            {
                // Records which character gave the title call, so the next Start situation can
                // match it.
                SaveTitleCallCharacterId( targetItem );
            }
        }
        

        // 再生前に、同キャラクターの声を再生していたら止める
        StopSpecifiedCharacterSound( targetItem );
        
        // Same-character lines were stopped just before, so two lines by one character never
        // overlap through this method. The returned slot index can be passed to GetLength; -1
        // means nothing played.
        int sourceIndex = PlaySoundFile( fileName, targetItem );

        return sourceIndex;
    }


    // タイトルコールIDからスタート再生VoiceIDを引く
    int TitleCallIdToStartCallId( int titleCallId )
    {
        // たまにスタートコールはキュゥべえになる
        // 割合は20分の１
        int randomResult = UnityEngine.Random.Range( 0, 20 );
        // Random.Range(0, 20) yields 0 to 19, so this branch is taken once in twenty calls on
        // average.
        if( randomResult == 0)
        {
            return 7000;
        }


        // titleCallIdに基づいてstartCallIdを算出
        switch( titleCallId )
        {
            // まどか
            case 1000:
                // Each case maps a title call id from CreateTitleCallVoiceData to the start line
                // id of the same character.
                return 2000;

            // ほむら
            case 1100:
                return 3000;

            // マミ
            case 1200:
                return 4000;

            // 杏子
            case 1300:
                // Kyoko's start line has id 6000 in CreateStartVoiceData, not 5000, so this
                // pairing follows the ids rather than the file numbering.
                return 6000;

            // さやか
            case 1400:
                return 5000;
        }


        // 何らかの理由で登録がなけらばキュゥべえにしておく
        return 7000;
    }
    
    
    // タイトルコールで再生したキャラクターIDを保存
    void SaveTitleCallCharacterId( VoiceItem item )
    {
        // Stores the voice id (1000 to 1400), not the Character value; LoadtitleCallCharacterId
        // reads it back under the same key.
        PlayerPrefs.SetInt( "__VoiceMan__TitleCall_Character", item._id );
    }


    // 保存してあるタイトルコールIDを読みこむ
    // 0が返ってきたら、データ未吸出
    int LoadtitleCallCharacterId()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent; TitleCallIdToStartCallId then falls
        // through to 7000.
        return PlayerPrefs.GetInt( "__VoiceMan__TitleCall_Character" );
    }
    

    // 指定のソースの最後に再生したときの長さを返す
    public float GetLength( int index )
    {
        if( index < 0 )
        {
            // A negative index, as PlaySound returns on failure, gives 0 seconds instead of
            // indexing the array.
            return 0.0f;
        }
        
        // Precondition: index must come from a successful play, since slots are created only on
        // the first PlaySoundFile call and stay null before then.
        return _voiceSources[ index ]._lengthForLastPlay;
    }


    // 指定の名前のサウンドを再生する
    public int PlaySoundFile( string fileName, VoiceItem voiceItem  )
    {
        // The clip is loaded from Resources every call by its path under the Resources folder; the
        // "as" cast gives null if the asset is missing or not audio.
        AudioClip clip;

        // Soundファイルのロード
        clip = Resources.Load( fileName ) as AudioClip;
        // A missing clip returns -1 before touching the pool, so the round-robin index does not
        // advance.
        if( clip == null )
        {
            // Soundファイルが見つからない場合
            return -1;
        }
        

        // 音を発生させているオブジェクトがなければ、作成
        if( _soundPlayerObj == null )
        {
            // GameObject作成、配列の初期化
            _soundPlayerObj = new GameObject( "SoundPlayer" );
        
            // SoundSource作成
            for( int i = 0; i < _voiceSources.Length; i++)
            {
                // Slots are built lazily on the first playback. All sixteen AudioSources live on
                // the one "SoundPlayer" object, so destroying that object takes them all away.
                _voiceSources[i] = new VoiceSource();
                // Unity's == treats a destroyed GameObject as null, so if "SoundPlayer" is
                // destroyed, the next call rebuilds the object and all sixteen sources.
                _voiceSources[i]._source = _soundPlayerObj.AddComponent<AudioSource>();
            }
            
            // Restarts the round-robin at slot 0 whenever the pool is rebuilt.
            _currentSourceIndex = 0;
        }


        // 次に再生すべきSoundSourceを取得
        AudioSource source = _voiceSources[ _currentSourceIndex ]._source;

        // インデックスを保存しておく
        int retSourceIndex = _currentSourceIndex;


        Debug.LogError( "PlaySoundFile:" + fileName );
        // サウンド再生
        if( clip.length > 0.0f )
        {
            // A zero-length clip is not assigned or played, but the slot below still records the
            // item and the index still advances.
            source.clip = clip;
            // Play starts from the beginning and replaces whatever this slot was playing, even if
            // the earlier line has not finished.
            source.Play();
        }

        // SoundSourceに再生した声アイテムを保存しておく
        _voiceSources[ _currentSourceIndex ]._voiceItem = voiceItem;

        // 次に再生すべきインデックスに移動
        _currentSourceIndex++;

        // 配列の最後まで行ったら最初に戻す
        if( _currentSourceIndex >= _voiceSources.Length )
        {
            // Round-robin: after slot 15 the next call uses slot 0 again, so a seventeenth
            // overlapping line cuts off the first.
            _currentSourceIndex = 0;
        }

        
        // Returns the slot just used, not the next one.
        return retSourceIndex;
    }


    // 指定のキャラクターの再生中の音を停止する
    void StopSpecifiedCharacterSound( VoiceItem item )
    {
        // Slots that are null, hold no AudioSource, are silent, or have no recorded item are
        // skipped.
        foreach( VoiceSource voiceSource in _voiceSources )
        {
            if( voiceSource == null )
            {
                continue;
            }

            if( voiceSource._source == null )
            {
                continue;
            }

            if( voiceSource._source.isPlaying == false )
            {
                continue;
            }

            if( voiceSource._voiceItem == null )
            {
                continue;
            }

            // A null target matches nothing, so nothing is stopped.
            if( item == null )
            {
                continue;
            }


            // Only the Character field is compared, so any playing line by the same character is
            // stopped whatever its situation.
            if( voiceSource._voiceItem._character != item._character )
            {
                continue;
            }
            
            
            // 同キャラクターだったら止める
            voiceSource._source.Stop();
            // Clearing the clip leaves the slot empty so it does not keep the old line assigned.
            voiceSource._source.clip = null;
        }
    }
    
    // 現在再生中のSEを停止する
    public void StopSounds()
    {
        // すべての SoundSource を停止状態にしてしまう
        foreach( VoiceSource voiceSource in _voiceSources )
        {
            // Stops every source that is currently playing; silent ones are left alone at this
            // step.
            if( (voiceSource != null) && (voiceSource._source != null) )
            {
                if( voiceSource._source.isPlaying  )
                {
                    voiceSource._source.Stop();
                }
            }
            
            // これをしないと残っているサウンドもすべて再生が始まった
            if( voiceSource != null )
            {
                // The clip is cleared on every existing source, playing or not, so no old clip
                // stays assigned.
                if( voiceSource._source != null )
                {
                    voiceSource._source.clip = null;
                }
            }
        }
    }

    // 再生中の音があるかどうか
    public bool IsPlaying()
    {
        foreach( VoiceSource voiceSource in _voiceSources )
        {
            // True as soon as any slot is playing. It is false before the pool is built, because
            // every slot is still null then.
            if( (voiceSource != null) && (voiceSource._source != null) && voiceSource._source.isPlaying )
            {
                return true;
            }
        }

        return false;
    }
    

    // セーブした声の再生リストをロードする
    public void LoadPlayedList()
    {
        // A missing key gives an empty string, which LoadPlayedListFromString treats as "voices
        // disabled".
        string loadList = PlayerPrefs.GetString( "__VoiceMan__" );

        LoadPlayedListFromString( loadList );
    }

    
    // 文字列から再生リストを作成する
    public void LoadPlayedListFromString( string loadList )
    {
        // セーブデータがない、文字列の長さが0だったら処理しない
        if( (loadList == null) || (loadList.Length == 0) )
        {
            // Null or empty input disables voices and leaves every heard flag as it is.
            _enablePlayVoice = false;
            return;
        }


        // .でsaveable部とそれ以外に分割する
        string[] blocks = loadList.Split( '.' );
        if( blocks.Length == 0 )
        {
            // セーブデータがない、文字列の長さが0だったら処理しない
            _enablePlayVoice = false;
            return;
        }

        
        // 声を出すかどうか判定する
        string saveableBlock = blocks[0];
        // Exact, case-sensitive match: only "true" enables voices; "True" or anything else
        // disables them.
        if( saveableBlock.Equals("true") )
        {
            _enablePlayVoice = true;
        }
        else
        {
            _enablePlayVoice = false;
        }
        

        if( blocks.Length > 1 )
        {
            // Example: "true.1000_2000_" splits on '.' into "true" and "1000_2000_"; splitting the
            // second on '_' gives "1000", "2000" and an empty trailing token.
            string playedBlock = blocks[1];
        
            // .以下を取り出す
            // _で分割する
            string[] playedIdList = playedBlock.Split( '_' );

            // 声IDリスト
            ArrayList idList = new ArrayList();
        
            for( int i = 0; i < playedIdList.Length; i++)
            {
                string playedId = playedIdList[i];
                // Tokens of length 0 or 1 are skipped, which drops the trailing empty token. Every
                // id in the tables is at least four digits long.
                if( (playedId!=null) && (playedId.Length > 1) )
                {
                    // int.Parse throws on a token that is not a number, so the saved string must
                    // contain only digits between the underscores.
                    int voiceId = int.Parse( playedId );
                    idList.Add( voiceId );
                }
            }

            // すべての声データのIDからセーブされた声IDを検索し、セーブされていたら再生済み扱いにする
            foreach( int playedid in idList )
            {
                // Unknown ids are ignored. Loading only ever sets flags to true and never clears
                // them, so calling it again can only add heard lines.
                VoiceItem item = GetVoiceItemById( playedid );
                if( item != null )
                {
                    item._isPlayed = true;
                }
            }
        }
    }

    
    // 声IDを入力して声を返す
    public VoiceItem GetVoiceItemById( int id )
    {
        // Searches situations in constructor order and returns the first item with the id, so a
        // repeated id would hide later items from lookup and loading.
        foreach( VoiceData voiceData in _voiceDataList )
        {
            // Each VoiceData looks up its own items; a null result means "not here", so the search
            // continues.
            VoiceItem item = voiceData.GetVoiceItem( id );
            if( item != null )
            {
                // 見つかった
                return item;
            }
        }

        // 未発見
        return null;
    }

    // 再生した声の再生リストを保存する
    public void SavePlayedList()
    {
        // セーブできないモードだったら"false"を書き込んで終いにする
        if( _enablePlayVoice == false )
        {
            // While disabled, only "false" is written, with no id list, so heard ids are not
            // stored in this state.
            PlayerPrefs.SetString( "__VoiceMan__", "false" );

            return;
        }

        
        // 声を聞いていたら、IDリストを取得しセーブする
        ArrayList idList = GetPlayedItemList();
        // Nothing heard yet is saved as plain "true". Loading it gives one block, which enables
        // voices and marks nothing.
        if( (idList == null) || (idList.Count == 0) )
        {
            // セーブすべき声がない
            PlayerPrefs.SetString( "__VoiceMan__", "true" );

            // No trailing '.', so LoadPlayedListFromString sees a single block.
            return;
        }


        // ▼▼▼ セーブ用文字列を作成 ▼▼▼
        // 先頭は声を出す出さないのフラグ
        string saveString = "true.";
        
        foreach( VoiceItem item in idList )
        {
            // Example: heard items 1000 and 2000 produce "true.1000_2000_"; the trailing '_' is
            // discarded when loaded.
            saveString = saveString + item._id + "_";
        }

        // セーブ
        PlayerPrefs.SetString( "__VoiceMan__", saveString );
    }

    // 声のデータの文字列を返す
    public string GetVoiceDataString()
    {
        // Returns the raw saved string in the same format that LoadPlayedListFromString accepts,
        // so it can be handed back to that method.
        return PlayerPrefs.GetString( "__VoiceMan__" );
    }
    

    // 再生した声項目のリストを返す
    public ArrayList GetPlayedItemList()
    {
        // Collects heard items from every VoiceData in constructor order; this order is the order
        // of ids in the save string.
        ArrayList playedItemList = new ArrayList();
        
        foreach( VoiceData voiceData in _voiceDataList )
        {
            // Null or empty per-situation results are skipped rather than added.
            ArrayList itemList = voiceData.GetPlayedItemList();
            if( (itemList != null) && (itemList.Count > 0) ) 
            {
                playedItemList.AddRange( itemList );
            }
        }
        
        return playedItemList;
    }
    

    // 声を聞けるようにする
    public void SetEnable()
    {
        // Enabling happens before saving, so the saved string starts with "true" and keeps all
        // heard ids.
        _enablePlayVoice = true;

        // Writes at once, so the enabled state survives a restart even if no line is played.
        SavePlayedList();
    }


    // 声を聞けるかチェック
    public bool IsEnable()
    {
        // Reports only the saved enable flag, not the setup-screen switch that PlaySound also
        // checks.
        return _enablePlayVoice;
    }
    
    
    
    // すべての声を再生済みかどうか返す
    public bool IsCompleteVoice()
    {
        // Stops at the first situation that is not fully heard. Ids 11000, 17000 and 20000 never
        // block this, because the constructor marks them heard.
        foreach( VoiceData voiceData in _voiceDataList )
        {
            bool isPlayedAll = voiceData.isPlayedAll();
            if( isPlayedAll == false )
            {
                // 見つからなかったら線形リストを探索するのをやめて終える
                return false;
            }
        }
        
        return true;
    }

    // 指定のキャラクターのボイスを全て聴いたかどうか
    public bool IsCompleteCharacterVoice( VoiceItem.Character character )
    {
        // Uses the priority-ordered list; an unknown character or an empty list means the loop
        // never runs, and the result is true.
        ArrayList itemList = GetVoiceItemList( character );
        int itemCount = 0;
        foreach( VoiceItem voiceItem in itemList )
        {
            // Returns at the first unheard line.
            if( ! voiceItem._isPlayed )
            {
                return false;
            }
        }
        
        return true;
    }
    
    
    // すべての声を再生済みの場合のコールを再生
    public void PlayCompleteVoice()
    {
        // Plays directly without the enable or setup checks. The slot records a null item, so
        // StopSpecifiedCharacterSound never stops this line.
        PlaySoundFile( "SE/magicalcoin_082", null );
    }
    
    
    // 声を購入し、再生済みにする
    public void BuyItem( VoiceItem item )
    {
        // No null check; marking happens before saving, so the purchase is stored unless voices
        // are disabled, in which case only "false" is written.
        item._isPlayed = true;
        SavePlayedList();
    }
    
    
    
    // 引数指定のキャラクターの項目数を返す
    public int GetVoiceCount( VoiceItem.Character character )
    {
        // Counts every line attributed to the character, heard or not, including lines in groups
        // labelled for another character.
        ArrayList playList = GetVoiceItemList( character );
        return playList.Count;
    }

    // 引数指定のキャラクターの再生された項目数を返す
    public int GetPlayedVoiceCount( VoiceItem.Character character )
    {
        // Example: four lines with two heard gives 2; paired with GetVoiceCount it gives "2 of 4".
        ArrayList playList = GetVoiceItemList( character );
        int count = 0;
        foreach( VoiceItem item in playList )
        {
            if( item._isPlayed )
            {
                count++;
            }
        }
        
        return count;
    }
    
    
    // 引数指定のキャラクターで設定してあるデータを取得する
    public ArrayList GetVoiceItemList( VoiceItem.Character character )
    {
        // The first list gathers the character's items in constructor order; the second receives
        // them grouped by _priority.
        ArrayList itemList1 = new ArrayList();
        ArrayList itemList2 = new ArrayList();
        
        foreach( VoiceData voiceData in _voiceDataList )
        {
            // VoiceData filters by character; null or empty results are skipped.
            ArrayList tempList = voiceData.GetVoiceItemList( character );
            if( (tempList != null) && (tempList.Count > 0) ) 
            {
                itemList1.AddRange( tempList );
            }
        }

        
        // 優先度順にソートして返す
        for( int priority = 0; priority <= VoiceMan._maxPriority; priority++)
        {
            // One pass per priority from 0 to _maxPriority keeps the original order inside each
            // group. Example: priorities 2, 0, 1, 0 come out as 0, 0, 1, 2.
            foreach( VoiceItem targetItem in itemList1 )
            {
                // Items whose _priority falls outside 0 to _maxPriority match no pass and are left
                // out of the result.
                if( targetItem._priority == priority )
                {
                    itemList2.Add( targetItem );
                }
            }
        }

        // The result is a new list each call; changing it does not affect the table, but the
        // VoiceItems in it are the shared ones.
        return itemList2;
    }

    // 直接鳴らす
    public void PlaySoundDirect( VoiceItem item, VoicePriority priority = VoicePriority.None )
    {
        // CurrentPlaying: if any of the sixteen slots is sounding, the request is dropped and
        // nothing is queued.
        if( priority == VoicePriority.CurrentPlaying )
        {
            // 再生中の場合はなにもしない
            if( IsPlaying() )
            {
                return;
            }
        }

        // NewPlaying: clears every slot first, so this line plays alone.
        if( priority == VoicePriority.NewPlaying )
        {
            // 再生中の音を止める
            StopSounds();
        }

        // Bypasses the enable and setup checks and never marks the item heard. The item is
        // recorded in its slot as null, so character-based stopping will not reach this line.
        PlaySoundFile( item._fileName, null );

        return;
    }

    
};
