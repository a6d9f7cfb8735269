/*
 * Runs a Unity screen where the player picks one of six characters from a row of buttons and sees
 * that character's voice entries in a scrollable grid, with a played percentage and a
 * collection-complete button. Each OnGUI pass does four things in order: it sets button locking,
 * clears the SpriteRender queue, builds any sprite, button, scroll view or dialog that is still
 * null, and then queues and renders them from back to front. Changing character, or finishing an
 * unlock, nulls the cached pieces that depend on the character through ResetCharacterButton, so
 * the next pass rebuilds them from VoiceMan data. An unlock starts with a tap in the grid and goes
 * through AskBuyVoiceMode, ItemSelect and a confirm dialog. The dialog's answer either spends
 * magic points, moves to the shop scene or cancels.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// ratioWidth, ratioHeight, IsInit, GC_Memory, NextScreen and the share setup calls come from the
/// CommonObject base. Every layout number below is a design-space size multiplied by those ratios
/// at the moment the element is first built, so cached elements keep the ratios they were built
/// with.
/// </summary>
public class VoiceQuest : CommonObject
{
    /// <summary>
    /// Cached sprites. Each stays null until its Disp method first runs, and a null here means the
    /// sprite is rebuilt on the next OnGUI pass.
    /// </summary>
    private Sprite sprBG;
    private Sprite sprTitle;
    private Sprite sprMainBg;
    private Sprite sprSelectedCharacter;
    private Sprite sprMadokaName;
    private Sprite sprHomuraName;
    private Sprite sprSayakaName;
    private Sprite sprMamiName;
    private Sprite sprKyokoName;
    private Sprite sprCubeName;
    private Sprite sprSelectedCharacterName;

    /// <summary>
    /// The six character buttons and the exit button are built once and never nulled, so their
    /// rectangles and callbacks stay fixed after the first pass.
    /// </summary>
    private CustomButton buttonMadoka;
    private CustomButton buttonHomura;
    private CustomButton buttonSayaka;
    private CustomButton buttonMami;
    private CustomButton buttonKyoko;
    private CustomButton buttonCube;
    private CustomButton buttonExit;

    /// <summary>
    /// The two digit sprites take their image file when they are built, so they must be nulled
    /// (ResetCharacterButton does this) before a new percentage can appear.
    /// </summary>
    private Sprite sprPercentBG;
    private Sprite sprPercent;
    private Sprite sprPercent10;
    private Sprite sprPercent1;
    private Sprite sprPercentUnit;

    /// <summary>
    /// Both buttons may end up built, but each pass DispCompleteVoice draws only one of them,
    /// chosen from GetCollectionPercent.
    /// </summary>
    private CustomButton buttonCompleteVoice;
    private CustomButton buttonNotCompleteVoice;

    private Sprite sprCollectionBackground;
    /// <summary>
    /// Built by SetupCollectionView for the current character and replaced whole after a reset;
    /// Update drives its scrolling and OnGUI draws it.
    /// </summary>
    private VerticalScrollView collectionView;

    /// <summary>
    /// While true, the single-button dialog is kept and drawn every pass and all screen buttons
    /// stay locked; its OK handler clears it.
    /// </summary>
    private bool flgShowConfirmForNotCompleteVoice = false;
    private ConfirmMenu confirmNotCompleteVoice;
    
    /// <summary>
    /// While true, the two-button unlock dialog is drawn and the buttons stay locked;
    /// SelectConfirmMenuForWasUsedItem clears it.
    /// </summary>
    private bool flgShowConfirmForWasUsedItem = false;
    private ConfirmMenu confirmMenuWasUsedItem;

    /// <summary>
    /// Created on the first unlock attempt and then reused; the confirm handler reads its
    /// itemTypeForCurrent.
    /// </summary>
    private ItemSelect itemSelect;
    
    private Sprite sprTips;
    
    /// <summary>
    /// Range 0 to 5, mapped to characters by GetCharacterFromIndex (0 Madoka up to 4 Kyoko). Any
    /// other value falls into the default branches that pick the Cube or qb files.
    /// </summary>
    private int _currentCharacterIndex;
    
    /// <summary>
    /// Scroll offset that SetupVoiceItems applies when the grid is rebuilt. The character buttons
    /// zero it, and a completed unlock saves the live offset into it, so the grid reopens where the
    /// player was.
    /// </summary>
    private float _currentScrollPos;
    
    private bool _isFirstTimeUpdate;

    /// <summary>確認ダイアログのメッセージ</summary>
    private string messageId;
    
    /// <summary>ショップに行くフラグ</summary>
    private bool mIsGoShop = false;

    /// <summary>
    /// The voice entry waiting to be unlocked; AskBuyVoiceMode sets it, and BuyItem and NextShop
    /// read it.
    /// </summary>
    private VoiceItem _selectedVoiceItem;

    /// <summary>
    /// Starting at index 0 makes the first pass build the grid, frame and labels for the first
    /// character.
    /// </summary>
    void Start()
    {
        _currentCharacterIndex = 0;
    }

    void Update()
    {
        // スクロール
        if(collectionView != null)
        {
            // Scrolling input and motion are advanced here once per frame, while drawing happens
            // separately in OnGUI.
            collectionView.Update();
        }
    }

    void OnGUI()
    {
        // Runs the shared Global setup when Global reports that it still needs initialising.
        if (Global.IsInit()) Global.SetupForInit();
        // Screen-level setup runs when IsInit is true. This includes setting the share screen
        // ratio, which may update the ratios used by every layout below.
        if (IsInit())
        {
            GC_Memory();
            SetScreenRatioForShare();
            SetFontForShare();
        }

        // Buttons are locked while a finger is down on the grid, so a drag that starts in the grid
        // cannot also press a button. They are also locked while either dialog flag is set. They
        // are unlocked only when neither applies.
        if(collectionView != null && collectionView._isInTouch)
        {
            LockAll(true);
        }
        else if(!flgShowConfirmForWasUsedItem && !flgShowConfirmForNotCompleteVoice){
            LockAll(false);
        }
        else{
            LockAll(true);
        }
        
        // Every Disp call below adds to the SpriteRender queue, so the queue is cleared first to
        // stop earlier passes' sprites from piling up.
        SpriteRender.Clear();
        
        // The collection view is queued over the backgrounds, before the frames and buttons, and
        // the two dialogs are queued last of all.
        DispBg();
        // DispCollectionView must run before the two dialog methods. Those methods, and the unlock
        // handlers, use collectionView._scrollLock, and it is this call that makes collectionView
        // non-null after a reset.
        DispMainBg();
        DispCollectionView();
        DispTitle();
        DispSelectCharacterBg();
        DispCharacterButtons();
        DispCharacterNames();
        DispExitButton();
        DispPercentBg();
        DispSelectedCharacterName();
        DispPercent();
        DispTips();
        DispCompleteVoice();
        
        // The dialogs are queued last so they render above everything else.
        DispConfirmMenuForWasUsedItem();
        DispConfirmMenuForNotCompleteVoice();
        
        SpriteRender.Render();
    }
    

    /// <summary>
    /// Returns the grid background texture for a character index. Indices 0 to 4 have their own
    /// file, and every other value gets the qb file.
    /// </summary>
    string GetMainBgFilename(int index)
    {
        switch(index)
        {
        case 0:
            return "Texture/VoiceQuest/vq_bg_madoka";
        case 1:
            return "Texture/VoiceQuest/vq_bg_homura";
        case 2:
            return "Texture/VoiceQuest/vq_bg_sayaka";
        case 3:
            return "Texture/VoiceQuest/vq_bg_mami";
        case 4:
            return "Texture/VoiceQuest/vq_bg_kyoko";
        default:
            return "Texture/VoiceQuest/vq_bg_qb";
        }
    }

    /// <summary>
    /// Full-screen backdrop centred on the screen. ResetCharacterButton nulls it, so it is rebuilt
    /// on each character change even though its file never changes.
    /// </summary>
    void DispBg()
    {
        if(sprBG == null)
        {
            float w = ResList_Voice.Path_Bg_w * ratioWidth;
            float h = ResList_Voice.Path_Bg_h * ratioHeight;
            // Centring by halving the leftover space: for example, a 960-wide sprite on a
            // 1080-wide screen gets x = (1080 - 960) / 2 = 60; a sprite wider than the screen gets
            // a negative x.
            float x = (Screen.width - w) / 2f;
            float y = (Screen.height - h) / 2f;
            sprBG = new Sprite(ResList_Voice.Path_Bg);
            sprBG.rect = new Rect(x, y, w, h);
            sprBG.scaleMode = ScaleMode.StretchToFill;
        }

        if (sprBG != null)
        {
            sprBG.Disp();
        }
    }

    /// <summary>
    /// Title strip centred horizontally and pinned to the top edge at y = 0.
    /// </summary>
    void DispTitle()
    {
        if(sprTitle == null)
        {
            float w = ResList_Voice.Path_Title_w * ratioWidth;
            float h = ResList_Voice.Path_Title_h * ratioHeight;
            float x = (Screen.width - w) / 2f;
            float y = 0.0f * ratioHeight;
            sprTitle = new Sprite(ResList_Voice.Path_Title);
            sprTitle.rect = new Rect(x, y, w, h);
            sprTitle.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprTitle != null)
        {
            sprTitle.Disp();
        }
    }

    void DispMainBg()
    {
        if(sprMainBg == null)
        {
            float w = ResList_Voice.Path_Main_Bg_w * ratioWidth;
            float h = ResList_Voice.Path_Main_Bg_h * ratioHeight;
            float x = (Screen.width - w) / 2f;
            // Screen.height is an int, so Screen.height / 2 is integer division before the scaled
            // offset is subtracted; a 1135-pixel screen gives 567, not 567.5.
            float y = (Screen.height / 2) - 392f * ratioHeight;
            sprMainBg = new Sprite(ResList_Voice.Path_Main_Bg);
            sprMainBg.rect = new Rect(x, y, w, h);
            sprMainBg.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprMainBg != null)
        {
            sprMainBg.Disp();
        }
    }

    /// <summary>
    /// Left edge of the character slot at an index. The 5-pixel margin is not scaled, but the
    /// 105-pixel step is: with ratioWidth 1.5, index 2 gives 5 + 2 * 105 * 1.5 = 320.
    /// </summary>
    float getXPosForCharacter(int index)
    {
        return 5f + index * 105 * ratioWidth;
    }

    /// <summary>
    /// Highlight frame behind the selected character's button, 5 scaled pixels left of the slot and
    /// wider and taller than the 100x110 button, so it shows around it. Its position comes from
    /// _currentCharacterIndex when it is built, so a reset is needed to move it.
    /// </summary>
    void DispSelectCharacterBg()
    {
        if(sprSelectedCharacter == null)
        {
            float w = 114f * ratioWidth;
            float h = 136f * ratioHeight;
            float x = getXPosForCharacter(_currentCharacterIndex) - 5f * ratioWidth;
            float y = (Screen.height / 2) + 162f * ratioHeight;
            sprSelectedCharacter = new Sprite("Texture/VoiceQuest/vq_charabtn_select");
            sprSelectedCharacter.rect = new Rect(x, y, w, h);
            sprSelectedCharacter.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprSelectedCharacter != null)
        {
            sprSelectedCharacter.Disp();
        }
    }

    /// <summary>
    /// Draws the fixed row of six name labels, one under each character button slot at the same x
    /// positions.
    /// </summary>
    void DispCharacterNames()
    {
        DispMadokaName();
        DispHomuraName();
        DispSayakaName();
        DispMamiName();
        DispKyokoName();
        DispCubeName();
    }

    void DispMadokaName()
    {
        if(sprMadokaName == null)
        {
            float w = 100f * ratioWidth;
            float h = 40f * ratioHeight;
            float x = getXPosForCharacter(0);
            // Labels sit at a centre offset of +252, below the buttons, which start at +166 and
            // are 110 tall, ending at +276; the 40-tall labels therefore overlap the buttons'
            // lower part.
            float y = (Screen.height / 2) + 252f * ratioHeight;
            sprMadokaName = new Sprite("Texture/VoiceQuest/vq_charaname_madoka");
            sprMadokaName.rect = new Rect(x, y, w, h);
            sprMadokaName.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprMadokaName != null)
        {
            sprMadokaName.Disp();
        }
    }

    void DispHomuraName()
    {
        if(sprHomuraName == null)
        {
            float w = 100f * ratioWidth;
            float h = 40f * ratioHeight;
            float x = getXPosForCharacter(1);
            float y = (Screen.height / 2) + 252f * ratioHeight;
            sprHomuraName = new Sprite("Texture/VoiceQuest/vq_charaname_homura");
            sprHomuraName.rect = new Rect(x, y, w, h);
            sprHomuraName.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprHomuraName != null)
        {
            sprHomuraName.Disp();
        }
    }

    void DispSayakaName()
    {
        if(sprSayakaName == null)
        {
            float w = 100f * ratioWidth;
            float h = 40f * ratioHeight;
            float x = getXPosForCharacter(2);
            float y = (Screen.height / 2) + 252f * ratioHeight;
            sprSayakaName = new Sprite("Texture/VoiceQuest/vq_charaname_sayaka");
            sprSayakaName.rect = new Rect(x, y, w, h);
            sprSayakaName.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprSayakaName != null)
        {
            sprSayakaName.Disp();
        }
    }
    
    void DispMamiName()
    {
        if(sprMamiName == null)
        {
            float w = 100f * ratioWidth;
            float h = 40f * ratioHeight;
            float x = getXPosForCharacter(3);
            float y = (Screen.height / 2) + 252f * ratioHeight;
            sprMamiName = new Sprite("Texture/VoiceQuest/vq_charaname_mami");
            sprMamiName.rect = new Rect(x, y, w, h);
            sprMamiName.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprMamiName != null)
        {
            sprMamiName.Disp();
        }
    }
    
    void DispKyokoName()
    {
        if(sprKyokoName == null)
        {
            float w = 100f * ratioWidth;
            float h = 40f * ratioHeight;
            float x = getXPosForCharacter(4);
            float y = (Screen.height / 2) + 252f * ratioHeight;
            sprKyokoName = new Sprite("Texture/VoiceQuest/vq_charaname_kyoko");
            sprKyokoName.rect = new Rect(x, y, w, h);
            sprKyokoName.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprKyokoName != null)
        {
            sprKyokoName.Disp();
        }
    }
    
    void DispCubeName()
    {
        if(sprCubeName == null)
        {
            float w = 100f * ratioWidth;
            float h = 40f * ratioHeight;
            float x = getXPosForCharacter(5);
            float y = (Screen.height / 2) + 252f * ratioHeight;
            sprCubeName = new Sprite("Texture/VoiceQuest/vq_charaname_qb");
            sprCubeName.rect = new Rect(x, y, w, h);
            sprCubeName.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprCubeName != null)
        {
            sprCubeName.Disp();
        }
    }
    
    /// <summary>
    /// Builds and draws the six character buttons in slot order 0 to 5. Each button's callback sets
    /// its slot index as the current character.
    /// </summary>
    void DispCharacterButtons()
    {
        DispMadokaButton();
        DispHomuraButton();
        DispSayakaButton();
        DispMamiButton();
        DispKyokoButton();
        DispCubeButton();
    }

    /// <summary>
    /// The same texture is passed for the normal, selected and pressed states, so the button looks
    /// the same when pressed. Pressing it runs PushMadokaButton, which selects index 0.
    /// </summary>
    void DispMadokaButton()
    {
        if(buttonMadoka == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_madoka";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_madoka";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = getXPosForCharacter(0);
            float y = (Screen.height / 2) + 166f * ratioHeight;
            buttonMadoka = new CustomButton(new Rect(x, y, w, h));
            buttonMadoka.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                                 filenameNormal);
            
            buttonMadoka.pushedCallBackFunc = PushMadokaButton;
        }

        if(buttonMadoka != null)
        {
            buttonMadoka.Disp();
        }
    }

    void DispHomuraButton()
    {
        if(buttonHomura == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_homura";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_homura";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = getXPosForCharacter(1);
            float y = (Screen.height / 2) + 166f * ratioHeight;
            buttonHomura = new CustomButton(new Rect(x, y, w, h));
            buttonHomura.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                                 filenameNormal);
            
            buttonHomura.pushedCallBackFunc = PushHomuraButton;
        }

        if(buttonHomura != null)
        {
            buttonHomura.Disp();
        }
    }

    void DispSayakaButton()
    {
        if(buttonSayaka == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_sayaka";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_sayaka";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = getXPosForCharacter(2);
            float y = (Screen.height / 2) + 166f  * ratioHeight;
            buttonSayaka = new CustomButton(new Rect(x, y, w, h));
            buttonSayaka.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                                 filenameNormal);
            
            buttonSayaka.pushedCallBackFunc = PushSayakaButton;
        }

        if(buttonSayaka != null)
        {
            buttonSayaka.Disp();
        }
    }
    
    void DispMamiButton()
    {
        if(buttonMami == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_mami";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_mami";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = getXPosForCharacter(3);
            float y = (Screen.height / 2) + 166f * ratioHeight;
            buttonMami = new CustomButton(new Rect(x, y, w, h));
            buttonMami.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                               filenameNormal);
            
            // Slot 3 is wired to PushKyokoButton, and that method sets index 3. Following the
            // indices, pressing this slot selects index 3, which GetCharacterFromIndex maps to
            // Mami.
            buttonMami.pushedCallBackFunc = PushKyokoButton;
        }

        if(buttonMami != null)
        {
            buttonMami.Disp();
        }
    }
    
    void DispKyokoButton()
    {
        if(buttonKyoko == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_kyoko";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_kyoko";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = getXPosForCharacter(4);
            float y = (Screen.height / 2) + 166f * ratioHeight;
            buttonKyoko = new CustomButton(new Rect(x, y, w, h));
            buttonKyoko.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                                filenameNormal);
            
            // Slot 4 is wired to PushMamiButton, and that method sets index 4. Following the
            // indices, this slot selects index 4, which maps to Kyoko.
            buttonKyoko.pushedCallBackFunc = PushMamiButton;
        }

        if(buttonKyoko != null)
        {
            buttonKyoko.Disp();
        }
    }
    
    void DispCubeButton()
    {
        if(buttonCube == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_qb";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_qb";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = getXPosForCharacter(5);
            float y = (Screen.height / 2) + 166f * ratioHeight;
            buttonCube = new CustomButton(new Rect(x, y, w, h));
            buttonCube.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                               filenameNormal);
            
            buttonCube.pushedCallBackFunc = PushCubeButton;
        }

        if(buttonCube != null)
        {
            buttonCube.Disp();
        }
    }

    /// <summary>
    /// Back button anchored to the bottom-left corner. x is 0, and y is the screen height minus the
    /// scaled button height, so its bottom edge touches the screen edge.
    /// </summary>
    void DispExitButton()
    {
        if(buttonExit == null)
        {
            string filenameNormal = "Texture/Common/Button/00bottom_backleft_n";
            string filenameSelect = "Texture/Common/Button/00bottom_backleft_f";
            float w = 201f * ratioWidth;
            float h = 96f * ratioHeight;
            float x = 0f;
            float y = Screen.height - h;
            buttonExit = new CustomButton(new Rect(x, y, w, h));
            buttonExit.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                               filenameNormal);
            
            buttonExit.pushedCallBackFunc = PushExitButton;
        }

        if(buttonExit != null)
        {
            buttonExit.Disp();
        }
    }

    /// <summary>
    /// Plate behind the percentage readout, centred horizontally and flush with the bottom edge.
    /// </summary>
    void DispPercentBg()
    {
        if(sprPercentBG == null)
        {
            float w = 240.0f * ratioWidth;
            float h = 90f * ratioHeight;
            float x = (Screen.width - w) / 2;
            float y = Screen.height - h;
            sprPercentBG = new Sprite("Texture/VoiceQuest/vq_parcentage_bg");
            sprPercentBG.rect = new Rect(x, y, w, h);
            sprPercentBG.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprPercentBG != null)
        {
            sprPercentBG.Disp();
        }
    }

    /// <summary>
    /// Name label file for an index, using the same 0 to 5 mapping as GetMainBgFilename, with qb
    /// for every other value.
    /// </summary>
    string GetCharacterNameFile(int index)
    {
        switch(index)
        {
        case 0:
            return "Texture/VoiceQuest/vq_charaname_madoka";
        case 1:
            return "Texture/VoiceQuest/vq_charaname_homura";
        case 2:
            return "Texture/VoiceQuest/vq_charaname_sayaka";
        case 3:
            return "Texture/VoiceQuest/vq_charaname_mami";
        case 4:
            return "Texture/VoiceQuest/vq_charaname_kyoko";
        default:
            return "Texture/VoiceQuest/vq_charaname_qb";
        }
    }

    /// <summary>
    /// Centred name of the current character above the percentage plate. Its file is chosen when it
    /// is built, so ResetCharacterButton nulls it to follow a character change.
    /// </summary>
    void DispSelectedCharacterName()
    {
        if(sprSelectedCharacterName == null)
        {
            float w = 100f * ratioWidth;
            float h = 40f * ratioHeight;
            float x = (Screen.width - w) / 2;
            float y = Screen.height - 95f * ratioHeight;
            string filename = GetCharacterNameFile(_currentCharacterIndex);
            sprSelectedCharacterName = new Sprite(filename);
            sprSelectedCharacterName.rect = new Rect(x, y, w, h);
            sprSelectedCharacterName.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprSelectedCharacterName != null)
        {
            sprSelectedCharacterName.Disp();
        }
    }

    /// <summary>
    /// Overlay used instead of the digits when every voice of the current character has been
    /// played. It covers the same rectangle as the percentage plate.
    /// </summary>
    void DispCompletePercent()
    {
        if(sprPercent == null)
        {
            float w = 240.0f * ratioWidth;
            float h = 90f * ratioHeight;
            float x = (Screen.width - w) / 2;
            float y = Screen.height - 90f * ratioHeight;
            sprPercent = new Sprite("Texture/VoiceQuest/vq_parcentage_complete");
            sprPercent.rect = new Rect(x, y, w, h);
            sprPercent.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprPercent != null)
        {
            sprPercent.Disp();
        }
    }
    
    /// <summary>
    /// Full-width hint strip, 190 scaled pixels above the bottom edge. It stays fixed across
    /// character changes because nothing nulls it.
    /// </summary>
    void DispTips()
    {
        if(sprTips == null)
        {
            float w = 640f * ratioWidth;
            float h = 80f * ratioHeight;
            float x = 0;
            float y = Screen.height - 190f * ratioHeight;
            sprTips = new Sprite("Texture/VoiceQuest/vq_tips");
            sprTips.rect = new Rect(x, y, w, h);
            sprTips.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprTips != null)
        {
            sprTips.Disp();
        }
    }

    /// <summary>
    /// Builds a digit texture path by adding the number to the shared prefix; for example, 7 gives
    /// the path ending in 03_story_no_7.
    /// </summary>
    string GetPercentNumberFile(int number)
    {
        return "Texture/VoiceQuest/03_story_no_" + number;
    }

    /// <summary>
    /// The tens digit is placed 45 scaled pixels left of the screen centre, the ones digit is
    /// centred, and the percent sign starts 10 scaled pixels right of the centre. Together the
    /// three form the readout.
    /// </summary>
    void DispPercent10(int number)
    {
        if(sprPercent10 == null)
        {
            float w = 42f * ratioWidth;
            float h = 70f * ratioHeight;
            float x = Screen.width / 2 - 45f * ratioWidth;
            float y = Screen.height - 65f * ratioHeight;
            string filename = GetPercentNumberFile(number);
            sprPercent10 = new Sprite(filename);
            sprPercent10.rect = new Rect(x, y, w, h);
            sprPercent10.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprPercent10 != null)
        {
            sprPercent10.Disp();
        }
    }
    
    void DispPercent1(int number)
    {
        if(sprPercent1 == null)
        {
            float w = 42f * ratioWidth;
            float h = 70f * ratioHeight;
            float x = (Screen.width - w) / 2;
            float y = Screen.height - 65f * ratioHeight;
            string filename = GetPercentNumberFile(number);
            sprPercent1 = new Sprite(filename);
            sprPercent1.rect = new Rect(x, y, w, h);
            sprPercent1.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprPercent1 != null)
        {
            sprPercent1.Disp();
        }
    }
    
    void DispPercentPercent()
    {
        if(sprPercentUnit == null)
        {
            float w = 42f * ratioWidth;
            float h = 70f * ratioHeight;
            float x = Screen.width / 2 + 10f * ratioWidth;
            float y = Screen.height - 65f * ratioHeight;
            sprPercentUnit = new Sprite("Texture/VoiceQuest/03_story_no_par");
            sprPercentUnit.rect = new Rect(x, y, w, h);
            sprPercentUnit.scaleMode = ScaleMode.StretchToFill;
        }

        if(sprPercentUnit != null)
        {
            sprPercentUnit.Disp();
        }
    }

    void DispNotCompletePercent()
    {
        // Integer percentage of played voices for the current character. With 7 played out of 20,
        // the percent is 700 / 20 = 35, so the tens digit file is 3 and the ones digit file is 5.
        // Because division truncates, 19 of 20 gives 95.
        VoiceItem.Character characterType = GetCharacterFromIndex(_currentCharacterIndex);
        int count = VoiceMan.GetInstance().GetVoiceCount(characterType);
        int countPlayed = VoiceMan.GetInstance().GetPlayedVoiceCount(characterType);
        int percent = (countPlayed * 100) / count;
        
        DispPercent10(percent / 10);
        DispPercent1(percent % 10);
        
        DispPercentPercent();
    }

    void DispPercent()
    {
        VoiceItem.Character characterType = GetCharacterFromIndex(_currentCharacterIndex);
        int count = VoiceMan.GetInstance().GetVoiceCount(characterType);
        int countPlayed = VoiceMan.GetInstance().GetPlayedVoiceCount(characterType);
        // Equal counts pick the complete overlay. This includes a character with zero voices,
        // which therefore never reaches the division in DispNotCompletePercent.
        if(count == countPlayed)
        {
            DispCompletePercent();
        }
        else
        {
            DispNotCompletePercent();
        }
    }

    /// <summary>
    /// Button shown when the collection is complete; pressing it asks VoiceMan to play the complete
    /// voice.
    /// </summary>
    void DispCompleteVoiceButton()
    {
        if(buttonCompleteVoice == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_comp";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_comp";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = Screen.width - 120f * ratioWidth;
            float y = Screen.height - h;
            buttonCompleteVoice = new CustomButton(new Rect(x, y, w, h));
            buttonCompleteVoice.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                                         filenameNormal);
            
            buttonCompleteVoice.pushedCallBackFunc = PushCompleteButton;
        }

        if(buttonCompleteVoice != null)
        {
            buttonCompleteVoice.Disp();
        }
    }
    
    /// <summary>
    /// Greyed variant in the same spot. Pressing it sets the flag that opens the explanatory dialog
    /// on the next pass.
    /// </summary>
    void DispNotCompleteVoiceImage()
    {
        if(buttonNotCompleteVoice == null)
        {
            string filenameNormal = "Texture/VoiceQuest/vq_charabtn_comp_none";
            string filenameSelect = "Texture/VoiceQuest/vq_charabtn_comp_none";
            float w = 100f * ratioWidth;
            float h = 110f * ratioHeight;
            float x = Screen.width - 120f * ratioWidth;
            float y = Screen.height - h;
            buttonNotCompleteVoice = new CustomButton(new Rect(x, y, w, h));
            buttonNotCompleteVoice.LoadRes(filenameNormal, filenameSelect, filenameSelect,
                                         filenameNormal);
            
            buttonNotCompleteVoice.pushedCallBackFunc = PushNotCompleteButton;
        }

        if(buttonNotCompleteVoice != null)
        {
            buttonNotCompleteVoice.Disp();
        }
    }

    void DispCompleteVoice()
    {
        // GetCollectionPercent is truncated to an int, and only an integer part of exactly 100
        // shows the complete button. For example, 99.9 becomes 99 and shows the not-complete
        // image.
        int result = (int)GetCollectionPercent();
        if(result == 100)
        {
            DispCompleteVoiceButton();
        }
        else
        {
            DispNotCompleteVoiceImage();
        }
    }

    /// <summary>
    /// Builds the grid for the current character when it is null, then queues it.
    /// </summary>
    public void DispCollectionView()
    {   
        if(collectionView == null)
        {
            collectionView = SetupCollectionView(_currentCharacterIndex);
        }

        if(collectionView != null)
        {
            collectionView.Disp();
        }
    }

    /// <summary>
    /// Picks a grid cell texture. A fully completed character uses the comp file for every cell
    /// whatever the played state. Otherwise a played voice uses the clear file and an unplayed one
    /// the base file. Index 5 and any unknown index use the qb files.
    /// </summary>
    string GetVoiceBgFile(int index, VoiceItem item, bool isComplete)
    {
        switch(index)
        {
        case 0:
            if(isComplete)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_madoka_comp";
            }
            
            if(item._isPlayed)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_madoka_clear";
            }
            
            return "Texture/VoiceQuest/vq_vbtn_base_madoka";
        case 1:
            if(isComplete)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_homura_comp";
            }
            
            if(item._isPlayed)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_homura_clear";
            }
            
            return "Texture/VoiceQuest/vq_vbtn_base_homura";
        case 2:
            if(isComplete)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_sayaka_comp";
            }
            
            if(item._isPlayed)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_sayaka_clear";
            }
            
            return "Texture/VoiceQuest/vq_vbtn_base_sayaka";
        case 3:
            if(isComplete)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_mami_comp";
            }
            
            if(item._isPlayed)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_mami_clear";
            }
            
            return "Texture/VoiceQuest/vq_vbtn_base_mami";
        case 4:
            if(isComplete)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_kyoko_comp";
            }
            
            if(item._isPlayed)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_kyoko_clear";
            }
            
            return "Texture/VoiceQuest/vq_vbtn_base_kyoko";
        default:
            if(isComplete)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_qb_comp";
            }
            
            if(item._isPlayed)
            {
                return "Texture/VoiceQuest/vq_vbtn_base_qb_clear";
            }
            
            return "Texture/VoiceQuest/vq_vbtn_base_qb";
        }
    }

    /// <summary>
    /// Fills the scroll view with one cell per voice of the given character, laid out in rows of
    /// four. Each voice adds two items: a background cell carrying the VoiceItem as user data, then
    /// a text label on top with no user data. The method finishes by setting the scrollable height
    /// and restoring the saved scroll offset.
    /// </summary>
    public void SetupVoiceItems(VerticalScrollView scrollView, int index)
    {
        VoiceItem.Character characterType = GetCharacterFromIndex(index);
        ArrayList itemList = VoiceMan.GetInstance().GetVoiceItemList(characterType);

        float itemWidth = 144f * ratioWidth;
        float itemHeight = 110f * ratioHeight;
        float startX = 9f * ratioWidth;
        float startY = 8f * ratioHeight;
        
        float disPlacementX = itemWidth + 4f * ratioWidth;
        float disPlacementY = itemHeight + 4f * ratioHeight;

        int i = 0;
        float xpos = startX;
        float ypos = startY;
        
        bool isComplete = VoiceMan.GetInstance().IsCompleteCharacterVoice(characterType);
        foreach(VoiceItem item in itemList)
        {
            // Starts a new row before every fourth item after the first. At ratio 1, item 5 lands
            // in row 1, column 1, at x = 9 + 148 = 157 and y = 8 + 114 = 122.
            if(i > 0 && (i % 4 == 0))
            {
                ypos += disPlacementY;
                xpos = startX;
            }

            // Add Item
            
            string filename = GetVoiceBgFile(index, item, isComplete);

            Sprite normal = new Sprite(filename);
            normal.rect = new Rect(xpos, ypos, itemWidth, itemHeight);
            normal.scaleMode = ScaleMode.ScaleToFit;
            // The pressed-state texture is the same path with "_on" added, laid over the same
            // rectangle.
            filename = GetVoiceBgFile(index, item, isComplete) + "_on";
            Sprite on = new Sprite(filename);
            on.rect = new Rect(xpos, ypos, itemWidth, itemHeight);
            on.scaleMode = ScaleMode.ScaleToFit;

            ScrollViewItem.ItemType itemType = ScrollViewItem.ItemType.Button;
            
            // Played voices of an incomplete character become plain images. Unplayed voices stay
            // buttons so they can be unlocked, and once the character is complete every cell is a
            // button, so it can be replayed.
            if(item._isPlayed && !isComplete)
            {
                itemType = ScrollViewItem.ItemType.Image;
            }
            
            ScrollViewItem viewItem = new ScrollViewItem(normal, on, itemType, item);
            scrollView.AddItem(viewItem);

            // The label sprite has no texture and only draws the voice title, centred in white
            // over the cell. It uses font size 20 with the message font, or 12 with the default
            // font.
            Sprite textChara = new Sprite(null);
            textChara.rect = new Rect(xpos, ypos, itemWidth, itemHeight);
            textChara.text = item._title;
            textChara.scaleWidthForText = ratioWidth;
            textChara.scaleHeightForText = ratioHeight;
            GUIStyle style = new GUIStyle();
            GUIStyleState styleState = new GUIStyleState();
            styleState.textColor = new Color(1, 1, 1, 1);
            style.normal = styleState;
            style.alignment = TextAnchor.MiddleCenter;
            if(Global.fontForMessage != null)
            {
                style.font = Global.fontForMessage;
                style.fontSize = 20;
            }
            else
            {
                style.fontSize = 12;
            }
            
            textChara.textStyle = style;
            
            ScrollViewItem viewItemTextChara = new ScrollViewItem(textChara, textChara, ScrollViewItem.ItemType.Image, null);
            scrollView.AddItem(viewItemTextChara);

            xpos += disPlacementX;
            i++;
        }

        // Contents height ends 4 scaled pixels below the last row. With 9 voices at ratio 1, the
        // last row starts at y = 8 + 2 * 114 = 236, so the height is 236 + 110 + 4 = 350.
        scrollView.SetContentsHeight(ypos + itemHeight + 4f * ratioHeight);
        
        // Applies the stored offset after the height is known, so a value saved before an unlock
        // puts the grid back at the same position.
        scrollView.SetScrollY(_currentScrollPos);
    }
    
    /// <summary>
    /// Creates the grid viewport, which is 606x520 at x 17 and 374 above the screen centre. It adds
    /// a static background first, so that background sits under every cell, then fills the cells
    /// through SetupVoiceItems.
    /// </summary>
    public VerticalScrollView SetupCollectionView(int index)
    {
        // collectionView
        VerticalScrollView collectionView;
        float w = 606f * ratioWidth;
        float h = 520f * ratioHeight;
        float x = 17f * ratioWidth;
        float y = Screen.height / 2 - 374f * ratioHeight;
        collectionView = new VerticalScrollView(new Rect(x, y, w, h));
        // This is a provisional contents size; SetupVoiceItems later replaces the height with one
        // worked out from the number of cells.
        collectionView.SetContentsSize(w, 1052f * ratioHeight);

        // The background file comes from _currentCharacterIndex and not from the index parameter;
        // the only call passes that same field, so the two agree.
        string filename = GetMainBgFilename(_currentCharacterIndex);
        Sprite back = new Sprite(filename);
        
        float hh = 1052f;
        
        // Background height in design pixels: 1052 for index 0, 523 for indices 1 to 5, and 1052
        // kept as the default for any other value.
        switch(index)
        {
        case 0:
            hh = 1052f;
            break;
        case 1:
            hh = 523f;
            break;
        case 2:
            hh = 523f;
            break;
        case 3:
            hh = 523f;
            break;
        case 4:
            hh = 523f;
            break;
        case 5:
            hh = 523f;
            break;
        }
        
        w = 606f * ratioWidth;
        h = hh * ratioHeight;
        x = 0;
        y = 0;
        back.rect = new Rect(x, y, w, h);
        back.scaleMode = ScaleMode.ScaleToFit;
        ScrollViewItem viewItem = new ScrollViewItem(back, back, ScrollViewItem.ItemType.StaticBackGround, null);
        // Every tap released on a grid item is sent to OnTapCallBackFunc.
        collectionView.onTapCallBackFunc = OnTapCallBackFunc;
        collectionView.AddItem(viewItem);
        
        SetupVoiceItems(collectionView, index);
        
        return collectionView;
    }

    /// <summary>
    /// ボタンをタップして指が離れる時に呼ばれます
    /// </summary>
    /// <param name="viewItem"></param>
    public void OnTapCallBackFunc(ScrollViewItem viewItem)
    {
        // The tapped item's user data is treated as a VoiceItem, which the background cells built
        // in SetupVoiceItems carry.
        VoiceItem item = (VoiceItem)viewItem._userData;
        if(item._isPlayed == false)
        {
            // 購入
            AskBuyVoiceMode(item);
        }
        else
        {
            // 再生
            VoiceItem.Character characterType = GetCharacterFromIndex(_currentCharacterIndex);
            // A played voice is replayed only once the whole character is complete, and it is
            // played at NewPlaying priority. A played voice of an incomplete character is an Image
            // cell and does nothing here.
            if(VoiceMan.GetInstance().IsCompleteCharacterVoice(characterType) == true)
            {
                VoiceMan.GetInstance().PlaySoundDirect(item, VoiceMan.VoicePriority.NewPlaying);
            }
        }
    }
    
    /// <summary>
    /// The character callbacks share one pattern: set the index, zero the saved scroll so the new
    /// grid opens at the top, and null the dependent caches so the next OnGUI pass rebuilds them.
    /// </summary>
    public void PushMadokaButton(int index)
    {
        _currentCharacterIndex = 0;
        _currentScrollPos = 0;
        ResetCharacterButton();
    }
    
    public void PushHomuraButton(int index)
    {
        _currentCharacterIndex = 1;
        _currentScrollPos = 0;
        ResetCharacterButton();
    }
    
    public void PushSayakaButton(int index)
    {
        _currentCharacterIndex = 2;
        _currentScrollPos = 0;
        ResetCharacterButton();
    }
    
    public void PushKyokoButton(int index)
    {
        _currentCharacterIndex = 3;
        _currentScrollPos = 0;
        ResetCharacterButton();
    }
    
    public void PushMamiButton(int index)
    {
        _currentCharacterIndex = 4;
        _currentScrollPos = 0;
        ResetCharacterButton();
    }
    
    public void PushCubeButton(int index)
    {
        _currentCharacterIndex = 5;
        _currentScrollPos = 0;
        ResetCharacterButton();
    }

    /// <summary>
    /// Raises the global loading flag and fades to the MainGame scene over the shared fade
    /// duration.
    /// </summary>
    public void PushExitButton(int index)
    {
        Global.showLoading = true;
        NextScreen("MainGame", GL_FADE_TYPE.NORMAL, Global.fadeDuration);
    }
    
    public void PushCompleteButton(int index)
    {
        VoiceMan.GetInstance().PlayCompleteVoice();
    }
    
    /// <summary>
    /// Only sets the flag; the dialog itself is built during the next OnGUI pass.
    /// </summary>
    public void PushNotCompleteButton(int index)
    {
        flgShowConfirmForNotCompleteVoice = true;
    }
    
    /// <summary>
    /// Nulls everything whose content or position depends on the current character or on play
    /// counts: the highlight frame, the centred name, the complete overlay, the digits, the grid
    /// and the backdrop. The next OnGUI pass rebuilds each of them. The character buttons, name
    /// row, title, tips and percent sign are kept.
    /// </summary>
    private void ResetCharacterButton()
    {
        sprSelectedCharacter = null;
        sprSelectedCharacterName = null;
        sprPercent = null;
        sprPercent10 = null;
        sprPercent1 = null;
        collectionView = null;
        sprBG = null;
    }

    /// <summary>
    /// Maps a slot index to the VoiceMan character; 0 to 4 are the named characters, and every
    /// other value, including negatives, maps to Cube.
    /// </summary>
    private VoiceItem.Character GetCharacterFromIndex(int index)
    {
        switch(index)
        {
        case 0:
            return VoiceItem.Character.Madoka;
        case 1:
            return VoiceItem.Character.Homura;
        case 2:
            return VoiceItem.Character.Sayaka;
        case 3:
            return VoiceItem.Character.Mami;
        case 4:
            return VoiceItem.Character.Kyoko;
        default:
            return VoiceItem.Character.Cube;
        }
    }
    
    //**********************************
    // NotCompleteVoice
    //**********************************
    
    private void DispConfirmMenuForNotCompleteVoice()
    {
        // When the flag is off, the cached dialog is dropped, so a later open builds a fresh one.
        if(flgShowConfirmForNotCompleteVoice == false)
        {
            confirmNotCompleteVoice = null;
            return;
        }
        
        if(confirmNotCompleteVoice == null)
        {
            float w = ResList_Voice.Path_Dialog_ItemWasUsed_w * ratioWidth;
            float h = ResList_Voice.Path_Dialog_ItemWasUsed_h * ratioHeight;
            float buttonWidth = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_w * ratioWidth;
            float buttonHeight = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_h * ratioHeight;
            float textOffsetX = 0f * ratioWidth;
            float textOffsetY = h + 20f * ratioHeight;  // 上に20ピクセル余白をとる
            float x = (Screen.width - w) / 2.0f;
            // Centres the dialog, then lifts it by half a button height, leaving room for the
            // button placed below the box at textOffsetY.
            float y = (Screen.height - h) / 2.0f - buttonHeight * 0.5f;
            Rect rect = new Rect(x, y, w, h);
            Rect buttonRect = new Rect(textOffsetX, textOffsetY, buttonWidth, buttonHeight);
            // Explains that completing the collection board unlocks the special voice and that
            // magic points cannot be used to unlock it.
            string Message = "コレクションボードをコンプリート\nするとスペシャルボイスが解除され\nます。\n\n但し、魔力ポイントでは解放できま\nせん。";
            GUIStyle style = new GUIStyle();
            GUIStyleState styleState = new GUIStyleState();
            styleState.textColor = new Color(1, 1, 1, 1);
            style.normal = styleState;
            style.alignment = TextAnchor.MiddleCenter;
            if(Global.fontForMessage != null)
            {
                style.font = Global.fontForMessage;
                style.fontSize = 24;
            }
            else
            {
                style.fontSize = 12;
            }

            confirmNotCompleteVoice = new ConfirmMenu(ResList_Game.Path_Dialog_ItemWasUsed, rect, buttonRect, true, Message, style);
            confirmNotCompleteVoice.delegateFirstPushedFunc = FirstPushedForSelect;
            confirmNotCompleteVoice.pushedCallBackFunc = SelectConfirmMenuNotCompleteVoice;
            confirmNotCompleteVoice.scaleWidthForText = ratioWidth;
            confirmNotCompleteVoice.scaleHeightForText = ratioHeight;
            // A single OK button, centred: with w 400 and a 150-wide button, the horizontal offset
            // is (400 - 150) / 2 = 125.
            confirmNotCompleteVoice.offsetPosForWidth = (w - buttonWidth) / 2.0f;
            // With h 300 and a 60-tall button, this gives -150 + (150 - 60) / 2 = -105, measured
            // from the point ConfirmMenu uses for its button layout.
            confirmNotCompleteVoice.offsetPosForHeight   = -(h / 2.0f) + ((h / 2.0f) - buttonHeight) / 2.0f;
            confirmNotCompleteVoice.textOffsetPosition = new Vector2(0, -40f*ratioHeight);
            string Path_Dialog_ItemWasUsed_SelBtn_Normal    = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Normal;
            string Path_Dialog_ItemWasUsed_SelBtn_Select    = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Select;
            string Path_Dialog_ItemWasUsed_SelBtn_Disabled  = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Disabled;
            confirmNotCompleteVoice.AddButton(0, Path_Dialog_ItemWasUsed_SelBtn_Normal, Path_Dialog_ItemWasUsed_SelBtn_Select, Path_Dialog_ItemWasUsed_SelBtn_Select, Path_Dialog_ItemWasUsed_SelBtn_Disabled
                                ,  new Vector2(0.0f,0.0f), ResList_Game.Message_Dialog_ItemWasUsed_Ok);
        
            // Freezes grid scrolling while the dialog is open; SelectConfirmMenuNotCompleteVoice
            // releases it.
            collectionView._scrollLock = true;
        }
        
        if(confirmNotCompleteVoice != null)
        {
            confirmNotCompleteVoice.Disp();
        }
    }

    /// <summary>
    /// Leaves global state for the shop scene, namely to open its voice purchase menu for the
    /// selected entry, then fades to the shop scene that Global names.
    /// </summary>
    private void NextShop() 
    {
        Global.showLoading = true;
        Global.mIsShowBuyVoiceMenu = true;
        Global.mSelectedVoiceItem = _selectedVoiceItem;
        NextScreen(Global.GetShopNameOfScene(), GL_FADE_TYPE.NORMAL, Global.fadeDuration);
    }
    private void ShowConfirmMenuForUseItem(int index)
    {
    }

    /// <summary>
    /// Whichever button is pressed, the dialog is closed and scrolling is unlocked.
    /// </summary>
    private void SelectConfirmMenuNotCompleteVoice(int index)
    {
        flgShowConfirmForNotCompleteVoice = false;
        collectionView._scrollLock = false;
    }
    
    /// <summary>
    /// Handles the unlock dialog's answer. Scrolling is always unlocked and the dialog hidden
    /// first. Index 0 means yes: it goes to the shop when points were short, or otherwise unlocks
    /// the voice, charges the points and rebuilds the grid at the same scroll position.
    /// </summary>
    private void SelectConfirmMenuForWasUsedItem(int index)
    {
        collectionView._scrollLock = false;
        flgShowConfirmForWasUsedItem = false;

        // Any index other than 0 counts as a cancel. This includes the -1 passed from
        // AskBuyVoiceMode when the message is empty. The shop flag is cleared so it cannot carry
        // over to a later dialog.
        if (index != 0) {
            mIsGoShop = false;
            return ;
        }
        
        // In the points-short case, yes leads to the shop and not to an unlock. The flag is
        // cleared after NextShop has been called.
        if (mIsGoShop) {
            NextShop();
            mIsGoShop = false;
            return ;
        }

        GL_ITEM_BUTTON btn_kind = itemSelect.itemTypeForCurrent;
        // BuyItem is called only when ItemSelect's current type is a single voice.
        if (btn_kind == GL_ITEM_BUTTON.ONE_VOICE) {
            // ボイス1つ選択中
            VoiceMan.GetInstance().BuyItem(_selectedVoiceItem);
        }

        // The cost for the current item type is taken from the global magic point total after the
        // unlock step.
        Global.magicPoint -= Global.ConsumptionMagicPoint(itemSelect.itemTypeForCurrent);
        
        // The live scroll offset is saved before the reset, because ResetCharacterButton drops the
        // view and SetupVoiceItems restores this value when it rebuilds.
        _currentScrollPos = collectionView.GetScrollY();
        ResetCharacterButton();
    }

    /// <summary>
    /// Used as ItemSelect's wasused callback and from AskBuyVoiceMode. It shows the unlock dialog
    /// when there is message text; with an empty message, it passes the index straight to the
    /// answer handler.
    /// </summary>
    private void ShowConfirmMenuForWasUsedItem(int index)
    {
        string s = messageId;
        if (s == null || s.Length == 0) {
            SelectConfirmMenuForWasUsedItem(index);
            return;
        }
        flgShowConfirmForWasUsedItem = true;
        // Dropping the cached dialog makes the next pass rebuild it with the current messageId and
        // shop flag.
        confirmMenuWasUsedItem = null;
    }

    /// <summary>
    /// Starts an unlock for a tapped, unplayed voice. It records the item, locks scrolling and
    /// builds the dialog text from the voice's unlock condition and the single-voice cost. Then it
    /// asks ItemSelect to use magic points, and if that fails it shows the dialog as an offer to
    /// visit the shop.
    /// </summary>
    private void AskBuyVoiceMode(VoiceItem item)
    {
        _selectedVoiceItem = item;
        GL_ITEM_BUTTON itemButton = GL_ITEM_BUTTON.ONE_VOICE;

        // Scrolling is locked here, before any dialog exists, so the grid stays still until an
        // answer handler unlocks it.
        collectionView._scrollLock = true;
        
        messageId = "---------- 達成条件 ----------\n" + item._explain +
            "\n------------------------------\n" +
            "魔力ポイントを" + Global.ConsumptionMagicPoint(itemButton) +"消費して\nこのボイスを解放しますか？";
        
        // Created once with its two callbacks; later unlocks reuse the same instance.
        if(itemSelect == null)
        {
            itemSelect = new ItemSelect();
            itemSelect.pushedCallBackFunc = ShowConfirmMenuForUseItem;
            itemSelect.wasusedCallBackFunc = ShowConfirmMenuForWasUsedItem;
        }

        // Cleared before UseMagic, so a callback fired during that call sees the normal, non-shop
        // state.
        mIsGoShop = false;
        bool result = itemSelect.UseMagic((int)itemButton);
        // When points are short, the shortage note is added and the dialog is requested. mIsGoShop
        // is set only after that request, but the dialog is built on the next OnGUI pass, so it is
        // still built in shop mode.
        if (result == false) {
            messageId += ResList_Game.Message_ItemUse_Shortage;
            ShowConfirmMenuForWasUsedItem(-1);
            mIsGoShop = true;
        }
    }
    
    /// <summary>
    /// Builds and draws the two-button unlock dialog while its flag is on, and drops it when the
    /// flag is off, so each opening rebuilds it with fresh text.
    /// </summary>
    private void DispConfirmMenuForWasUsedItem()
    {
        if(flgShowConfirmForWasUsedItem == false)
        {
            confirmMenuWasUsedItem = null;
            return;
        }
        
        if(confirmMenuWasUsedItem == null)
        {
            float w = ResList_Voice.Path_Dialog_ItemWasUsed_w * ratioWidth;
            float h = ResList_Voice.Path_Dialog_ItemWasUsed_h * ratioHeight;
            float buttonWidth = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_w * ratioWidth;
            float buttonHeight = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_h * ratioHeight;
            float textOffsetX = 0f * ratioWidth;
            float textOffsetY = h + 20f * ratioHeight;  // 上に20ピクセル余白をとる
            float x = (Screen.width - w) / 2.0f;
            float y = (Screen.height - h) / 2.0f - buttonHeight * 0.5f;
            Rect rect = new Rect(x, y, w, h);
            Rect buttonRect = new Rect(textOffsetX, textOffsetY, buttonWidth, buttonHeight);
            string Message = string.Empty;
            // In shop mode, the text is the message alone. Otherwise the current magic point total
            // is added on a new line after the have-points label.
            if (mIsGoShop) {
                Message = messageId;
            } else {
                Message = messageId + ResList_Game.Message_Use_HavePoint + "\n" + Global.magicPoint;
            }
            GUIStyle style = new GUIStyle();
            GUIStyleState styleState = new GUIStyleState();
            styleState.textColor = new Color(1, 1, 1, 1);
            style.normal = styleState;
            style.alignment = TextAnchor.MiddleCenter;
            if(Global.fontForMessage != null)
            {
                style.font = Global.fontForMessage;
                style.fontSize = 24;
            }
            else
            {
                style.fontSize = 12;
            }

            confirmMenuWasUsedItem = new ConfirmMenu(ResList_Game.Path_Dialog_ItemWasUsed, rect, buttonRect, true, Message, style);
            confirmMenuWasUsedItem.delegateFirstPushedFunc = FirstPushedForSelect;
            confirmMenuWasUsedItem.pushedCallBackFunc = SelectConfirmMenuForWasUsedItem;
            confirmMenuWasUsedItem.scaleWidthForText = ratioWidth;
            confirmMenuWasUsedItem.scaleHeightForText = ratioHeight;
            // The offset is based on half the dialog width, so each button is centred in its own
            // half: with w 400 and a 150-wide button, (200 - 150) / 2 = 25.
            confirmMenuWasUsedItem.offsetPosForWidth = (w / 2.0f - buttonWidth) / 2.0f;
            confirmMenuWasUsedItem.offsetPosForHeight   = -(h / 2.0f) + ((h / 2.0f) - buttonHeight) / 2.0f;
            confirmMenuWasUsedItem.textOffsetPosition = new Vector2(0, -40f*ratioHeight);
            string Path_Dialog_ItemWasUsed_SelBtn_Normal    = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Normal;
            string Path_Dialog_ItemWasUsed_SelBtn_Select    = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Select;
            string Path_Dialog_ItemWasUsed_SelBtn_Disabled  = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Disabled;
            confirmMenuWasUsedItem.AddButton(0, Path_Dialog_ItemWasUsed_SelBtn_Normal, Path_Dialog_ItemWasUsed_SelBtn_Select, Path_Dialog_ItemWasUsed_SelBtn_Select, Path_Dialog_ItemWasUsed_SelBtn_Disabled
                                ,  new Vector2(0.0f,0.0f), ResList_Game.Message_Dialog_ItemWasUsed_Ok);
            // The second button, No, is shifted right by twice that offset from the first button,
            // OK, giving 50 in the example above.
            confirmMenuWasUsedItem.AddButton(1, Path_Dialog_ItemWasUsed_SelBtn_Normal, Path_Dialog_ItemWasUsed_SelBtn_Select, Path_Dialog_ItemWasUsed_SelBtn_Select, Path_Dialog_ItemWasUsed_SelBtn_Disabled
                                ,  new Vector2(confirmMenuWasUsedItem.offsetPosForWidth * 2, 0.0f), ResList_Game.Message_Dialog_ItemWasUsed_No);
        }
        
        if(confirmMenuWasUsedItem != null)
        {
            confirmMenuWasUsedItem.Disp();
        }
    }

    public void FirstPushedForSelect(int index)
    {
    }

    /// <summary>
    /// Sets the select lock on every screen button that exists. The six character buttons are
    /// checked through buttonMadoka alone, because DispCharacterButtons builds all six in the same
    /// pass. On the first pass none exist yet, so the group is skipped.
    /// </summary>
    public void LockAll(bool doLock)
    {
        if(buttonMadoka != null)
        {
            buttonMadoka.selectLocked = doLock;
            buttonHomura.selectLocked = doLock;
            buttonSayaka.selectLocked = doLock;
            buttonMami.selectLocked = doLock;
            buttonKyoko.selectLocked = doLock;
            buttonCube.selectLocked = doLock;
        }
        
        if(buttonExit != null)
        {
            buttonExit.selectLocked = doLock;
        }
        
        if(buttonCompleteVoice != null)
        {
            buttonCompleteVoice.selectLocked = doLock;
        }
        
        if(buttonNotCompleteVoice != null)
        {
            buttonNotCompleteVoice.selectLocked = doLock;
        }
    }
    
    /// <summary>
    /// Returns a collection percentage made from costume progress across eight item groups. Five
    /// point groups add their saved counts, and three special groups add 3 for each episode whose
    /// release level the player has reached. In every group the maximum is the number of episodes
    /// in the linked episode group, and the total ratio is scaled by 100 and divided by
    /// Global.fallItemMax.
    /// </summary>
    public float GetCollectionPercent()
    {
        ArrayList itemObjGroupList = new ArrayList();

        // コスチューム
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_MADOKA_POINT);
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_HOMURA_POINT);
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_SAYAKA_POINT);
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_MAMI_POINT);
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_KYOKO_POINT);

        int cntTotal = 0;
        int cntMaxTotal = 0;

        // For each costume in a point group, the saved count from SaveManager is added against a
        // maximum equal to the number of episodes in the costume's episode group.
        foreach (int itemObjGroup in itemObjGroupList) {
            ITEM_OBJ_TYPE itemObjKind = (ITEM_OBJ_TYPE)itemObjGroup;
            int itemObjMax = StoryCastInfo.GetCountFromItemGroup(itemObjGroup);
            for (int itemObjOrder = 0; itemObjOrder < itemObjMax; itemObjOrder++) {
                GetItemState res = new GetItemState();
                res.itemObjType = itemObjKind;
                // Negative saved counts are clamped to 0 so they cannot lower the total.
                res.cnt = SaveManager.GetItemGetState(0, itemObjKind, itemObjOrder);
                if (res.cnt < 0) {
                    res.cnt = 0;
                }
                Hashtable itemGroupSub          = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(itemObjGroup, itemObjOrder);
                // The episode group is read from a string entry; Int32.Parse throws if that entry
                // is missing or is not a number.
                int       episodeGroup          = System.Int32.Parse(itemGroupSub["episodeGroup"] as string);
                ArrayList episodeGroupGroupList = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);
                res.cntMax = episodeGroupGroupList.Count;
                res.complete = res.cnt >= res.cntMax ? true : false;
                cntTotal += res.cnt;
                cntMaxTotal += res.cntMax;
            }
        }
        // The special costumes are scored by player level instead of saved counts.
        itemObjGroupList = null;
        itemObjGroupList = new ArrayList();
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_SPECIAL_MADOKA);
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_SPECIAL_HOMURA);
        itemObjGroupList.Add((int)ITEM_OBJ_TYPE.COSTUME_SPECIAL_SAYAKA);
        foreach (int itemObjGroup in itemObjGroupList) {
            ITEM_OBJ_TYPE itemObjKind = (ITEM_OBJ_TYPE)itemObjGroup;
            int itemObjMax = StoryCastInfo.GetCountFromItemGroup(itemObjGroup);
            for (int itemObjOrder = 0; itemObjOrder < itemObjMax; itemObjOrder++) {
                int val = 0;
                GetItemState res = new GetItemState();
                res.itemObjType = itemObjKind;
                Hashtable itemGroupSub          = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(itemObjGroup, itemObjOrder);
                int episodeGroupLevel           = System.Int32.Parse(itemGroupSub["episodeGroup"] as string);
                ArrayList episodeGroupLevelList = StoryEpisodeInfo.GetInfoFromGroup(episodeGroupLevel);
                res.cntMax = episodeGroupLevelList.Count;
                foreach (Hashtable episodeGroupLevelData in episodeGroupLevelList)
                {
                    int releaseLevel = System.Int32.Parse(episodeGroupLevelData["releaseLevel"] as string);
                    // Each episode the player has reached adds 3 while the maximum counts it only
                    // once. With 4 episodes and 2 reached, cnt is 6 against cntMax 4.
                    if (Global.level >= releaseLevel)
                    {
                        val += 3;
                    }                    
                }
                res.cnt = val;

                res.complete = res.cnt >= res.cntMax ? true : false;
                cntTotal += res.cnt;
                cntMaxTotal += res.cntMax;
            }
        }
        // Example: 30 collected out of 60, with fallItemMax 3, gives 30 / 60 * 100 / 3 ≈ 16.7.
        // DispCompleteVoice then truncates this to 16.
        float v = (float)cntTotal / (float)cntMaxTotal * 100 / Global.fallItemMax;
        return v;
    }
}
