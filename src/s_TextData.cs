/*
 * Holds every localized UI string of the game, together with its TextMeshPro layout, in static
 * fields, and fills them from two XML documents: one carries the text and the other carries the
 * layout parameters under the same section and key names. At startup LoadTexts picks a language
 * code and reads the built-in pair of assets from Resources. It passes both documents to
 * LoadTextsFrom, which walks the sections and dispatches each key to the typed Load overload for
 * its field. An optional external folder can then overlay the result. Screens later push a stored
 * entry onto a TextMeshPro object through AssignText.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using TMPro;
using F = s_Func;

/// <summary>
/// All state is static and shared by every caller. A reload overwrites the fields in place, section
/// by section, so text already pushed onto a TextMeshPro object stays as it was until AssignText is
/// called again.
/// </summary>
public class s_TextData
{
    public static bool textWereLoaded = false;

    #region shared
        /// <summary>
        /// These come from attributes of the Words element only. No params lookup is made for them,
        /// so they carry no layout.
        /// </summary>
        public static string player;
        public static string loading;
        public static string skip;
        public static string clickToContinue;

        /// <summary>
        /// LoadTextsFrom never fills this entry. Its values equal the fallbacks Load passes when a
        /// params attribute is absent: font size 12, no extra spacing or leading, alignment 1,1
        /// (which Aligment turns into Center), word wrap on, zero offset and unit scale.
        /// </summary>
        public static txt_Text txt_Text_Empty = new txt_Text { text = string.Empty, fontSize = 12, spacing = 0f, leading = 0f, alignmentX = 1, alignmentY = 1, wordWrap = true, textOffSet = new Vector2(0f, 0f), textScale = new Vector3(1f, 1f, 1f) };
    #endregion

    #region game
        /// <summary>
        /// Read from the Game section of both documents.
        /// </summary>
        public static txt_Text comboComplete = new txt_Text();
        public static txt_Text levelComplete = new txt_Text();
    #endregion

    #region mainmenu
        public static txt_Text mm_welcomeMessage_0 = new txt_Text();
        public static txt_Text mm_welcomeMessage_1 = new txt_Text();
        public static txt_Button mm_buttonPlay = new txt_Button();
        public static txt_Button mm_buttonAchievements = new txt_Button();
        public static txt_Button mm_buttonOptions = new txt_Button();
        public static txt_Button mm_buttonExit = new txt_Button();
        public static txt_Button mm_buttonCredits = new txt_Button();
    #endregion

    #region chooseplayer
        /// <summary>
        /// These, like the enterName and newGame entries below, are read from the MainMenu section
        /// of the XML, not from a section of their own.
        /// </summary>
        public static txt_Text choosePlayer_title = new txt_Text();
        public static txt_Button choosePlayer_buttonChoose = new txt_Button();
        public static txt_Button choosePlayer_buttonCreate = new txt_Button();
        public static txt_Button choosePlayer_buttonDelete = new txt_Button();
    #endregion

    #region enter profile name
        public static txt_Text enterName_title = new txt_Text();
        public static txt_Button enterName_buttonOk = new txt_Button();
        public static txt_Button enterName_buttonCancel = new txt_Button();
    #endregion

    #region new game
        public static txt_Text newGame_title = new txt_Text();
        public static txt_Text newGame_normal = new txt_Text();
        public static txt_Text newGame_hard = new txt_Text();
        public static txt_Text newGame_hardcore = new txt_Text();
        public static txt_Text newGame_na = new txt_Text();
    #endregion

    #region options
        /// <summary>
        /// Read from the Options section. Each key needs a matching element in the params Options
        /// section or its layout stays unchanged.
        /// </summary>
        public static txt_Text options_title = new txt_Text();
        public static txt_Text options_music = new txt_Text();
        public static txt_Text options_sfx = new txt_Text();
        public static txt_Text options_tutorial = new txt_Text();
        public static txt_Text options_fullscreen = new txt_Text();
        public static txt_Text options_cursor = new txt_Text();
        public static txt_Text options_difficulty = new txt_Text();
        public static txt_Text options_normal = new txt_Text();
        public static txt_Text options_hard = new txt_Text();
        public static txt_Text options_hardcore = new txt_Text();
        public static txt_Button options_buttonApply = new txt_Button();
    #endregion

    #region shop
        public static txt_Button shop_buttonPlay = new txt_Button();
        public static txt_Button shop_buttonMainmenu = new txt_Button();

        /// <summary>
        /// The two slots are filled from the attributes shop_upgradePrice_0 and shop_upgradePrice_1
        /// of the Shop element, as plain strings with no layout.
        /// </summary>
        public static string[] shop_upgradePrice = new string[] { string.Empty, string.Empty };

        public static string shop_4_runes;
        public static string shop_5_runes;
        public static string shop_1_magicRunes;
        public static string shop_4_magicRunes;
        public static string shop_5_magicRunes;

        public static txt_Text shop_upgradesIcons_null = new txt_Text();
        public static txt_Text shop_upgradesIcons_na = new txt_Text();
        /// <summary>
        /// Each of these three arrays has 14 slots. The loaders read keys suffixed 0 to 13 (for
        /// example shop_upgradesPlusBuy_13), so the array length decides how many keys are looked
        /// up.
        /// </summary>
        public static txt_Text[] shop_upgradesIcons = new txt_Text[14];
        public static txt_Text[] shop_upgradesPlusBuy = new txt_Text[14];
        public static txt_Text[] shop_upgradesPlusUpgrade = new txt_Text[14];
        /// <summary>
        /// Plain strings read from Shop attributes. No params entry applies to them.
        /// </summary>
        public static string shop_upgradesIcons_13_1;
        public static string shop_upgradesIcons_13_2;

        public static txt_Text shop_upgradesMinusSell = new txt_Text();
        public static txt_Text shop_upgradesMinusDowngrade = new txt_Text();
        public static string shop_coin;
        public static string shop_1_coin;
        public static string shop_2_coins;
        public static string shop_2_seconds;
        public static string shop_5_seconds;
        public static string shop_2_additionalSeconds;
        public static string shop_5_additionalSeconds;
    #endregion

    #region map
        public static txt_Button map_buttonBack = new txt_Button();

        public static txt_Button levPanel_buttonPlay = new txt_Button();
        public static txt_Button levPanel_buttonBack = new txt_Button();
        public static string levPanel_level;
        /// <summary>
        /// Five slots, read from the keys levPanel_location_0 to levPanel_location_4. Note that the
        /// key uses "location" while the field uses "locations". levPanel_task_1 likewise reads
        /// levPanel_task_1_0 to levPanel_task_1_4.
        /// </summary>
        public static txt_Text[] levPanel_locations = new txt_Text[5];
        public static txt_Text levPanel_task_runes = new txt_Text();
        public static txt_Text[] levPanel_task_1 = new txt_Text[5];
        public static string spiders2;
        public static string spiders5;
    #endregion

    #region common results
        /// <summary>
        /// These are read from the Map section, not from a section of their own.
        /// </summary>
        public static txt_Text commonResults_title = new txt_Text();
        public static txt_Text commonResults_runes = new txt_Text();
        public static txt_Text commonResults_score = new txt_Text();
    #endregion

    #region results
        public static txt_Text results_title = new txt_Text();
        public static txt_Button results_buttonContinue = new txt_Button();
        public static txt_Button results_buttonExit = new txt_Button();
        public static txt_Button results_buttonReplay = new txt_Button();
        public static txt_Text results_score = new txt_Text();
        public static txt_Text results_task0 = new txt_Text();
        public static txt_Text results_task1_win = new txt_Text();
        public static txt_Text results_task1_fail = new txt_Text();

        public static txt_Text bestPanel_title = new txt_Text();
        public static txt_Text bestPanel_runes = new txt_Text();
        public static txt_Text bestPanel_score = new txt_Text();
    #endregion

    #region inGameMenu
        public static txt_Button igm_buttonContinue = new txt_Button();
        public static txt_Button igm_buttonOptions = new txt_Button();
        public static txt_Button igm_buttonReplay = new txt_Button();
        public static txt_Button igm_buttonExit = new txt_Button();
    #endregion

    #region messages
        /// <summary>
        /// A message gets its text only when the params Messages section has an element of the same
        /// name. Without one, the entry keeps its earlier text and layout.
        /// </summary>
        public static txt_Message msg_ays = new txt_Message();
        public static txt_Message msg_exit = new txt_Message();
        public static txt_Message msg_exittoshop = new txt_Message();
        public static txt_Message msg_replay = new txt_Message();
        public static txt_Message msg_profilescount = new txt_Message();
        public static txt_Message msg_profilename = new txt_Message();
        public static txt_Message msg_profileempty = new txt_Message();
        public static txt_Message msg_noprofiles = new txt_Message();
        public static txt_Message msg_badprofile = new txt_Message();
        public static txt_Message msg_profilenotfound = new txt_Message();
        public static txt_Message msg_сoinsLeft = new txt_Message();
        public static txt_Message msg_shaderNotSupported = new txt_Message();
        public static txt_Message msg_final_0 = new txt_Message();
        public static txt_Message msg_final_1 = new txt_Message();
        public static txt_Message msg_final_2 = new txt_Message();
        public static txt_Button msg_buttonContinue = new txt_Button();
        public static txt_Button msg_buttonYes = new txt_Button();
        public static txt_Button msg_buttonNo = new txt_Button();
        public static txt_Button msg_buttonOk = new txt_Button();
        public static txt_Button msg_buttonCancel = new txt_Button();
    #endregion

    #region tutorial
        /// <summary>
        /// Each list is filled from keys with a running suffix after its own name, e.g.
        /// tut_level_0_0, tut_level_0_1 and so on, until the first key that has no params element.
        /// </summary>
        public static List<txt_Tutorial> tut_level_0 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_shop_first = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_1 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_shop_second = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_2 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_shop_third = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_3 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_5 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_6 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_7 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_8 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_9 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_10 = new List<txt_Tutorial>();
        public static List<txt_Tutorial> tut_level_12 = new List<txt_Tutorial>();

        public static List<txt_Tutorial> hint_tutorial = new List<txt_Tutorial>();
    #endregion

    #region Credits
        public static txt_Button credits_buttonClose = new txt_Button();
        /// <summary>
        /// Has no initializer, so it stays null until a Credits section is loaded. After that it is
        /// rebuilt from scratch on every load.
        /// </summary>
        public static List<txt_Credit> credits;
    #endregion

    #region Awards
        public static txt_Text awards_title = new txt_Text();
        /// <summary>
        /// Eleven slots each, read from award_0_name to award_10_name and from award_0_description
        /// to award_10_description.
        /// </summary>
        public static txt_Text[] awardsNames = new txt_Text[11];
        public static txt_Text[] awardsDescriptions = new txt_Text[11];
        public static txt_Button awards_buttonBack = new txt_Button();
    #endregion

    #region Story
    /// <summary>
    /// Loaded as single entries through the bool-returning tutorial Load. An entry whose params
    /// element is missing keeps its earlier values.
    /// </summary>
    public static txt_Tutorial story_intro_0 = new txt_Tutorial();
    public static txt_Tutorial story_intro_1 = new txt_Tutorial();
    public static txt_Tutorial story_intro_2 = new txt_Tutorial();
    #endregion

    /// <summary>
    /// Maps a 3x3 grid to a TextMeshPro alignment: iX picks the column (0 left, 1 centre, 2 right)
    /// and iY picks the row (0 top, 1 middle, 2 bottom). For example, (2,0) gives TopRight and the
    /// default (1,1) gives Center. A value outside 0 to 2 on either axis falls through every case
    /// and returns the enum's zero value, which is none of the nine listed.
    /// </summary>
    public static TextAlignmentOptions Aligment (int iX, int iY)
    {
		TextAlignmentOptions _Aligment = 0;
		switch (iY)
		{
		case 0: switch (iX)
			{
			case 0: _Aligment = TextAlignmentOptions.TopLeft; break;
			case 1: _Aligment = TextAlignmentOptions.Top; break;
			case 2: _Aligment = TextAlignmentOptions.TopRight; break;
			}
			break;
		case 1: switch (iX)
			{
			case 0: _Aligment = TextAlignmentOptions.MidlineLeft; break;
			case 1: _Aligment = TextAlignmentOptions.Center; break;
			case 2: _Aligment = TextAlignmentOptions.MidlineRight; break;
			}
			break;
		case 2: switch (iX)
			{
			case 0: _Aligment = TextAlignmentOptions.BottomLeft; break;
			case 1: _Aligment = TextAlignmentOptions.Bottom; break;
			case 2: _Aligment = TextAlignmentOptions.BottomRight; break;
			}
			break;
		}
		return _Aligment;
    }

    /// <summary>
    /// iObject must carry a TextMeshPro component, because the result of GetComponent is used
    /// without a check. Text, font size, spacing, leading, alignment and wrapping are set, and then
    /// the transform is adjusted.
    /// </summary>
    public static void AssignText(GameObject iObject, txt_Text iText)
    {
        TextMeshPro textMesh = iObject.GetComponent<TextMeshPro>();
        textMesh.text = iText.text;
        textMesh.fontSize = iText.fontSize;
        textMesh.characterSpacing = iText.spacing;
        textMesh.lineSpacing = iText.leading;
        textMesh.alignment = Aligment(iText.alignmentX, iText.alignmentY);
        textMesh.enableWordWrapping = iText.wordWrap;
		Transform textTransform = textMesh.transform;
		// The offset is added to the current local position rather than set. Each call therefore
		// moves the text again: (0,1,0) with offset (0.5,-0.2) becomes (0.5,0.8,0), and a second
		// call gives (1,0.6,0). Scale, by contrast, is replaced outright.
		textTransform.localPosition = textTransform.localPosition + new Vector3(iText.textOffSet.x, iText.textOffSet.y, 0f);
		textTransform.localScale = iText.textScale;
    }

    /// <summary>
    /// Applies all layout from iText through the overload above, then overwrites only the string,
    /// for text composed at runtime. The offset is still added once, exactly as in a plain call.
    /// </summary>
    public static void AssignText(GameObject iObject, txt_Text iText, string iUpdatedText)
    {
        AssignText(iObject, iText);
        TextMeshPro textMesh = iObject.GetComponent<TextMeshPro>();
        textMesh.text = iUpdatedText;
    }

    /// <summary>
    /// Copies the text and all eight layout fields of textB into textA, one field at a time.
    /// Afterwards textA matches textB in everything AssignText reads.
    /// </summary>
    public static void AssignText(ref txt_Text textA, txt_Text textB)
    {
        textA.text = textB.text;
        textA.fontSize = textB.fontSize;
        textA.spacing = textB.spacing;
        textA.leading = textB.leading;
        textA.alignmentX = textB.alignmentX;
        textA.alignmentY = textB.alignmentY;
        textA.wordWrap = textB.wordWrap;
        textA.textOffSet = textB.textOffSet;
        textA.textScale = textB.textScale;
    }

    /// <summary>
    /// Maps the system language Unity reports to a file code. Russian, German, French and Spanish
    /// get their own code, and every other language falls back to "en".
    /// </summary>
    static string GetLocalizationFileName ()
    {
        string _fileName = "en";
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            _fileName = "ru";
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            _fileName = "de";
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            _fileName = "fr";
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            _fileName = "es";
        }

        // Any value of s_Common.debugLanguage other than the empty string replaces the detected
        // code, whatever the system language is.
        if (s_Common.debugLanguage != string.Empty)
        {
            _fileName = s_Common.debugLanguage;
        }
        return _fileName;
    }

    public static void LoadTexts()
    {
        string _fileName = GetLocalizationFileName();

        // Both assets must exist under Resources/tData/Common for the chosen code. Resources.Load
        // returns null for a missing asset, and reading .text on it then throws before any field
        // is filled.
        TextAsset _textAsset = (TextAsset)Resources.Load("tData/Common/" + _fileName);
        TextAsset _prmsAsset = (TextAsset)Resources.Load("tData/Common/" + _fileName + "_prms");
        LoadTextsFrom(_textAsset.text, _prmsAsset.text);


        // The overlay runs after the built-in load. LoadTextsFrom only touches sections present in
        // the document it receives, so sections absent from the external file keep their built-in
        // values, while every key of a section that is present is read again.
        if(s_Common.loadLocalizationFromExternalFile)
        {
            LoadFromExternalFile();
        }
    }

    

    /// <summary>
    /// Both arguments are complete XML documents. Text lives in attributes named after each key on
    /// a section element of the text document. Layout lives in a child element named after the key,
    /// inside the section of the same name in the params document. Sections are matched by exact
    /// element name, and names not handled here are skipped.
    /// </summary>
    public static void LoadTextsFrom(string iText, string iParams)
    {
        XmlDocument _xmlTexts = new XmlDocument();
        XmlDocument _xmlParams = new XmlDocument();
        _xmlTexts.XmlResolver = null;
        _xmlParams.XmlResolver = null;
        _xmlTexts.LoadXml(iText);
        _xmlParams.LoadXml(iParams);

        // ChildNodes[1] is the second top-level node. That is the root element only when exactly
        // one node, such as the XML declaration, precedes it; a file without a declaration, or
        // with an extra comment before the root, resolves to a different node.
        XmlNode _nodeTexts = _xmlTexts.ChildNodes[1];
        XmlNode _nodeParams = _xmlParams.ChildNodes[1];

        int _nodeCount = _nodeTexts.ChildNodes.Count;
        for (int _i = 0; _i < _nodeCount; _i++)
        {
            XmlNode _node = _nodeTexts.ChildNodes[_i];
            // SelectSingleNode with a bare name returns the first direct child of that name, or
            // null. Every section that calls a typed Load needs this element, because each Load
            // calls SelectSingleNode on it. Words is the only section that reads attributes
            // without it.
            XmlNode _nodeParams_pair = _nodeParams.SelectSingleNode(_node.Name);
            
            if (_node.Name == "Words")
            {
                player = F.TryParseString(_node.Attributes["player"], string.Empty);
                loading = F.TryParseString(_node.Attributes["loading"], string.Empty);
                skip = F.TryParseString(_node.Attributes["skip"], string.Empty);
                clickToContinue = F.TryParseString(_node.Attributes["clickToContinue"], string.Empty);
            }
            else if (_node.Name == "Game")
            {
                Load("comboComplete", _node, _nodeParams_pair, ref comboComplete);
                Load("levelComplete", _node, _nodeParams_pair, ref levelComplete);
            }
            else if (_node.Name == "MainMenu")
            {
                Load("mm_welcomeMessage_0", _node, _nodeParams_pair, ref mm_welcomeMessage_0);
                Load("mm_welcomeMessage_1", _node, _nodeParams_pair, ref mm_welcomeMessage_1);
                Load("mm_buttonPlay", _node, _nodeParams_pair, ref mm_buttonPlay);
                Load("mm_buttonAchievements", _node, _nodeParams_pair, ref mm_buttonAchievements);
                Load("mm_buttonOptions", _node, _nodeParams_pair, ref mm_buttonOptions);
                Load("mm_buttonExit", _node, _nodeParams_pair, ref mm_buttonExit);
                Load("mm_buttonCredits", _node, _nodeParams_pair, ref mm_buttonCredits);

                Load("choosePlayer_title", _node, _nodeParams_pair, ref choosePlayer_title);
                Load("choosePlayer_buttonChoose", _node, _nodeParams_pair, ref choosePlayer_buttonChoose);
                Load("choosePlayer_buttonCreate", _node, _nodeParams_pair, ref choosePlayer_buttonCreate);
                Load("choosePlayer_buttonDelete", _node, _nodeParams_pair, ref choosePlayer_buttonDelete);
            
                Load("enterName_title", _node, _nodeParams_pair, ref enterName_title);
                Load("enterName_buttonOk", _node, _nodeParams_pair, ref enterName_buttonOk);
                Load("enterName_buttonCancel", _node, _nodeParams_pair, ref enterName_buttonCancel);

                Load("newGame_title", _node, _nodeParams_pair, ref newGame_title);
                Load("newGame_normal", _node, _nodeParams_pair, ref newGame_normal);
                Load("newGame_hard", _node, _nodeParams_pair, ref newGame_hard);
                Load("newGame_hardcore", _node, _nodeParams_pair, ref newGame_hardcore);
                Load("newGame_na", _node, _nodeParams_pair, ref newGame_na);
            }
            else if (_node.Name == "Options")
            {
                Load("options_title", _node, _nodeParams_pair, ref options_title);
                Load("options_music", _node, _nodeParams_pair, ref options_music);
                Load("options_sfx", _node, _nodeParams_pair, ref options_sfx);
                Load("options_tutorial", _node, _nodeParams_pair, ref options_tutorial);
                Load("options_fullscreen", _node, _nodeParams_pair, ref options_fullscreen);
                Load("options_cursor", _node, _nodeParams_pair, ref options_cursor);
                Load("options_difficulty", _node, _nodeParams_pair, ref options_difficulty);
                Load("options_normal", _node, _nodeParams_pair, ref options_normal);
                Load("options_hard", _node, _nodeParams_pair, ref options_hard);
                Load("options_hardcore", _node, _nodeParams_pair, ref options_hardcore);
                Load("options_buttonApply", _node, _nodeParams_pair, ref options_buttonApply);
            }
            else if (_node.Name == "Shop")
            {
                Load("shop_buttonPlay", _node, _nodeParams_pair, ref shop_buttonPlay);
                Load("shop_buttonMainmenu", _node, _nodeParams_pair, ref shop_buttonMainmenu);
                // Plain strings with no layout. A missing attribute is read with string.Empty
                // passed as the fallback.
                shop_upgradePrice[0] = F.TryParseString(_node.Attributes["shop_upgradePrice_0"], string.Empty);
                shop_upgradePrice[1] = F.TryParseString(_node.Attributes["shop_upgradePrice_1"], string.Empty);

                shop_4_runes = F.TryParseString(_node.Attributes["shop_4_runes"], string.Empty);
                shop_5_runes = F.TryParseString(_node.Attributes["shop_5_runes"], string.Empty);
                shop_1_magicRunes = F.TryParseString(_node.Attributes["shop_1_magicRunes"], string.Empty);
                shop_4_magicRunes = F.TryParseString(_node.Attributes["shop_4_magicRunes"], string.Empty);
                shop_5_magicRunes = F.TryParseString(_node.Attributes["shop_5_magicRunes"], string.Empty);

                Load("shop_upgradesIcons_null", _node, _nodeParams_pair, ref shop_upgradesIcons_null);
                Load("shop_upgradesIcons_na", _node, _nodeParams_pair, ref shop_upgradesIcons_na);
                int _uCount = shop_upgradesIcons.Length;
                for (int _j = 0; _j < _uCount; _j++)
                {
                    // Each slot gets a fresh object before loading. A key without a params element
                    // therefore ends up with txt_Text's initial layout, not with the layout from
                    // an earlier load as the scalar fields would.
                    shop_upgradesIcons[_j] = new txt_Text();
                    Load("shop_upgradesIcons_" + _j, _node, _nodeParams_pair, ref shop_upgradesIcons[_j]);
                }
                _uCount = shop_upgradesPlusBuy.Length;
                for (int _j = 0; _j < _uCount; _j++)
                {
                    shop_upgradesPlusBuy[_j] = new txt_Text();
                    Load("shop_upgradesPlusBuy_" + _j, _node, _nodeParams_pair, ref shop_upgradesPlusBuy[_j]);
                }
                _uCount = shop_upgradesPlusUpgrade.Length;
                for (int _j = 0; _j < _uCount; _j++)
                {
                    shop_upgradesPlusUpgrade[_j] = new txt_Text();
                    Load("shop_upgradesPlusUpgrade_" + _j, _node, _nodeParams_pair, ref shop_upgradesPlusUpgrade[_j]);
                }
                Load("shop_upgradesMinusSell", _node, _nodeParams_pair, ref shop_upgradesMinusSell);
                Load("shop_upgradesMinusDowngrade", _node, _nodeParams_pair, ref shop_upgradesMinusDowngrade);
                shop_upgradesIcons_13_1 = F.TryParseString(_node.Attributes["shop_upgradesIcons_13_1"], string.Empty);
                shop_upgradesIcons_13_2 = F.TryParseString(_node.Attributes["shop_upgradesIcons_13_2"], string.Empty);

                shop_coin = F.TryParseString(_node.Attributes["shop_coin"], string.Empty);
                shop_1_coin = F.TryParseString(_node.Attributes["shop_1_coin"], string.Empty);
                shop_2_coins = F.TryParseString(_node.Attributes["shop_2_coins"], string.Empty);

                shop_2_seconds = F.TryParseString(_node.Attributes["shop_2_seconds"], string.Empty);
                shop_5_seconds = F.TryParseString(_node.Attributes["shop_5_seconds"], string.Empty);
                shop_2_additionalSeconds = F.TryParseString(_node.Attributes["shop_2_additionalSeconds"], string.Empty);
                shop_5_additionalSeconds = F.TryParseString(_node.Attributes["shop_5_additionalSeconds"], string.Empty);
            }
            else if (_node.Name == "Map")
            {
                // The Map section also supplies the level panel keys and the three commonResults
                // keys below.
                Load("map_buttonBack", _node, _nodeParams_pair, ref map_buttonBack);

                Load("levPanel_buttonPlay", _node, _nodeParams_pair, ref levPanel_buttonPlay);
                Load("levPanel_buttonBack", _node, _nodeParams_pair, ref levPanel_buttonBack);
                levPanel_level = F.TryParseString(_node.Attributes["levPanel_level"], string.Empty);
                int _lCount = levPanel_locations.Length;
                for (int _j = 0; _j < _lCount; _j++)
                {
                    levPanel_locations[_j] = new txt_Text();
                    Load("levPanel_location_" + _j, _node, _nodeParams_pair, ref levPanel_locations[_j]);
                }
                Load("levPanel_task_runes", _node, _nodeParams_pair, ref levPanel_task_runes);
                _lCount = levPanel_task_1.Length;
                for (int _j = 0; _j < _lCount; _j++)
                {
                    levPanel_task_1[_j] = new txt_Text();
                    Load("levPanel_task_1_" + _j, _node, _nodeParams_pair, ref levPanel_task_1[_j]);
                }
                spiders2 = F.TryParseString(_node.Attributes["spiders2"], string.Empty);
                spiders5 = F.TryParseString(_node.Attributes["spiders5"], string.Empty);
                
                // These three keys must sit in the Map sections of both documents for their text
                // and layout to load.
                Load("commonResults_title", _node, _nodeParams_pair, ref commonResults_title);
                Load("commonResults_runes", _node, _nodeParams_pair, ref commonResults_runes);
                Load("commonResults_score", _node, _nodeParams_pair, ref commonResults_score);
            }
            else if (_node.Name == "Results")
            {
                Load("results_title", _node, _nodeParams_pair, ref results_title);
                Load("results_buttonContinue", _node, _nodeParams_pair, ref results_buttonContinue);
                Load("results_buttonExit", _node, _nodeParams_pair, ref results_buttonExit);
                Load("results_buttonReplay", _node, _nodeParams_pair, ref results_buttonReplay);
                Load("results_score", _node, _nodeParams_pair, ref results_score);
                Load("results_task0", _node, _nodeParams_pair, ref results_task0);
                Load("results_task1_win", _node, _nodeParams_pair, ref results_task1_win);
                Load("results_task1_fail", _node, _nodeParams_pair, ref results_task1_fail);

                Load("bestPanel_title", _node, _nodeParams_pair, ref bestPanel_title);
                Load("bestPanel_runes", _node, _nodeParams_pair, ref bestPanel_runes);
                Load("bestPanel_score", _node, _nodeParams_pair, ref bestPanel_score);
            }
            else if (_node.Name == "IGM")
            {
                Load("igm_buttonContinue", _node, _nodeParams_pair, ref igm_buttonContinue);
                Load("igm_buttonOptions", _node, _nodeParams_pair, ref igm_buttonOptions);
                Load("igm_buttonReplay", _node, _nodeParams_pair, ref igm_buttonReplay);
                Load("igm_buttonExit", _node, _nodeParams_pair, ref igm_buttonExit);
            }
            else if (_node.Name == "Messages")
            {
                Load("msg_ays", _node, _nodeParams_pair, ref msg_ays);
                Load("msg_exit", _node, _nodeParams_pair, ref msg_exit);
                Load("msg_exittoshop", _node, _nodeParams_pair, ref msg_exittoshop);
                Load("msg_replay", _node, _nodeParams_pair, ref msg_replay);
                Load("msg_profilescount", _node, _nodeParams_pair, ref msg_profilescount);
                Load("msg_profilename", _node, _nodeParams_pair, ref msg_profilename);
                Load("msg_profileempty", _node, _nodeParams_pair, ref msg_profileempty);
                Load("msg_noprofiles", _node, _nodeParams_pair, ref msg_noprofiles);
                Load("msg_badprofile", _node, _nodeParams_pair, ref msg_badprofile);
                Load("msg_profilenotfound", _node, _nodeParams_pair, ref msg_profilenotfound);
                Load("msg_сoinsLeft", _node, _nodeParams_pair, ref msg_сoinsLeft);
                Load("msg_shaderNotSupported", _node, _nodeParams_pair, ref msg_shaderNotSupported);
                Load("msg_final_0", _node, _nodeParams_pair, ref msg_final_0);
                Load("msg_final_1", _node, _nodeParams_pair, ref msg_final_1);
                Load("msg_final_2", _node, _nodeParams_pair, ref msg_final_2);
                Load("msg_buttonContinue", _node, _nodeParams_pair, ref msg_buttonContinue);
                Load("msg_buttonYes", _node, _nodeParams_pair, ref msg_buttonYes);
                Load("msg_buttonNo", _node, _nodeParams_pair, ref msg_buttonNo);
                Load("msg_buttonOk", _node, _nodeParams_pair, ref msg_buttonOk);
                Load("msg_buttonCancel", _node, _nodeParams_pair, ref msg_buttonCancel);
            }
            else if (_node.Name == "Tutorial")
            {
                Load("tut_level_0", _node, _nodeParams_pair, ref tut_level_0);
                Load("tut_shop_first", _node, _nodeParams_pair, ref tut_shop_first);
                Load("tut_level_1", _node, _nodeParams_pair, ref tut_level_1);
                Load("tut_shop_second", _node, _nodeParams_pair, ref tut_shop_second);
                Load("tut_level_2", _node, _nodeParams_pair, ref tut_level_2);
                Load("tut_shop_third", _node, _nodeParams_pair, ref tut_shop_third);
                Load("tut_level_3", _node, _nodeParams_pair, ref tut_level_3);
                Load("tut_level_5", _node, _nodeParams_pair, ref tut_level_5);
                Load("tut_level_6", _node, _nodeParams_pair, ref tut_level_6);
                Load("tut_level_7", _node, _nodeParams_pair, ref tut_level_7);
                Load("tut_level_8", _node, _nodeParams_pair, ref tut_level_8);
                Load("tut_level_9", _node, _nodeParams_pair, ref tut_level_9);
                Load("tut_level_10", _node, _nodeParams_pair, ref tut_level_10);
                Load("tut_level_12", _node, _nodeParams_pair, ref tut_level_12);

                Load("hint_tutorial", _node, _nodeParams_pair, ref hint_tutorial);
            }
            else if (_node.Name == "Credits")
            {
                Load("credits_buttonClose", _node, _nodeParams_pair, ref credits_buttonClose);
                // The list is replaced on every Credits section. Only child elements named credit
                // are read, in document order, and every other child is ignored.
                credits = new List<txt_Credit>();
                for (int _j = 0, _jCount = _node.ChildNodes.Count; _j < _jCount; _j++)
                {
                    if (_node.ChildNodes[_j].Name == "credit")
                    {
                        txt_Credit _credit = new txt_Credit();
                        Load(_node.ChildNodes[_j], ref _credit);                        
                        credits.Add(_credit);
                    }
                }
            }
            else if (_node.Name == "Awards")
            {
                Load("awards_title", _node, _nodeParams_pair, ref awards_title);
                int _awCount = awardsNames.Length;
                for (int _j = 0; _j < _awCount; _j++)
                {
                    // Same fresh-object pattern as the shop arrays. For example, slot 3 reads the
                    // keys award_3_name and award_3_description.
                    awardsNames[_j] = new txt_Text();
                    Load("award_" + _j + "_name", _node, _nodeParams_pair, ref awardsNames[_j]);
                }
                _awCount = awardsDescriptions.Length;
                for (int _j = 0; _j < _awCount; _j++)
                {
                    awardsDescriptions[_j] = new txt_Text();
                    Load("award_" + _j + "_description", _node, _nodeParams_pair, ref awardsDescriptions[_j]);
                }
                Load("awards_buttonBack", _node, _nodeParams_pair, ref awards_buttonBack);
            }

            else if (_node.Name == "Story")
            {
                Load("story_intro_0", _node, _nodeParams_pair, ref story_intro_0);
                Load("story_intro_1", _node, _nodeParams_pair, ref story_intro_1);
                Load("story_intro_2", _node, _nodeParams_pair, ref story_intro_2);
            }
        }
    }



    /// <summary>
    /// With no load type given, Unity calls this once after the first scene has loaded, so
    /// LoadTexts needs no manual call. Code that reads these fields before that point sees only
    /// their initial values.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        LoadTexts();
    }


    /// <summary>
    /// Within LoadTextsFrom the section node is never null, so the text is always set from the
    /// attribute named nodeName. Layout is set only when the params section has an element named
    /// nodeName; otherwise the layout fields keep their current values. Each absent attribute takes
    /// its fallback: 12, 0, 0, 1, 1, true, zero offset, unit scale.
    /// </summary>
    static void Load (string nodeName, XmlNode iNode_txt, XmlNode iNode_prms, ref txt_Text iVar)
    {
        XmlNode _nodeTxt = iNode_txt;
        XmlNode _nodePrms = iNode_prms.SelectSingleNode(nodeName);
        if (_nodeTxt != null)
        {
            iVar.text = F.TryParseString(_nodeTxt.Attributes[nodeName], string.Empty);
        }
        if (_nodePrms != null)
        {
            iVar.fontSize = F.TryParseFloat(_nodePrms.Attributes["fontSize"], 12f);
            iVar.spacing = F.TryParseFloat(_nodePrms.Attributes["spacing"], 0f);
            iVar.leading = F.TryParseFloat(_nodePrms.Attributes["leading"], 0f);
            iVar.alignmentX = F.TryParseInt(_nodePrms.Attributes["alignmentX"], 1);
            iVar.alignmentY = F.TryParseInt(_nodePrms.Attributes["alignmentY"], 1);
            iVar.wordWrap = F.TryParseBool(_nodePrms.Attributes["wordWrap"], true);
            iVar.textOffSet = F.TryParseVector2(_nodePrms.SelectSingleNode("textOffSet"), new Vector2(0f, 0f));
            iVar.textScale = F.TryParseVector3(_nodePrms.SelectSingleNode("textScale"), new Vector3(1f, 1f, 1f));
        }
    }

    /// <summary>
    /// Follows the same rules as the txt_Text overload. It adds template, with 250 passed as
    /// fallback, and a buttonScale child element that falls back to unit scale. It reports nothing
    /// back, and the text is set even without a params element.
    /// </summary>
    static void Load(string nodeName, XmlNode iNode_txt, XmlNode iNode_prms, ref txt_Button iVar)
    {
        XmlNode _nodeTxt = iNode_txt;
        XmlNode _nodePrms = iNode_prms.SelectSingleNode(nodeName);
        if (_nodeTxt != null)
        {
            iVar.text = F.TryParseString(_nodeTxt.Attributes[nodeName], string.Empty);            
        }
        if (_nodePrms != null)
        {
            iVar.template = F.TryParseInt(_nodePrms.Attributes["template"], 250);
            iVar.fontSize = F.TryParseFloat(_nodePrms.Attributes["fontSize"], 12f);
            iVar.spacing = F.TryParseFloat(_nodePrms.Attributes["spacing"], 0f);
            iVar.leading = F.TryParseFloat(_nodePrms.Attributes["leading"], 0f);
            iVar.alignmentX = F.TryParseInt(_nodePrms.Attributes["alignmentX"], 1);
            iVar.alignmentY = F.TryParseInt(_nodePrms.Attributes["alignmentY"], 1);
            iVar.wordWrap = F.TryParseBool(_nodePrms.Attributes["wordWrap"], true);
            iVar.buttonScale = F.TryParseVector3(_nodePrms.SelectSingleNode("buttonScale"), new Vector3(1f, 1f, 1f));            
            iVar.textOffSet = F.TryParseVector2(_nodePrms.SelectSingleNode("textOffSet"), new Vector2(0f, 0f));
            iVar.textScale = F.TryParseVector3(_nodePrms.SelectSingleNode("textScale"), new Vector3(1f, 1f, 1f));
        }
    }

    /// <summary>
    /// Unlike the two overloads above, this one sets the text only when the params element exists.
    /// Otherwise it returns false and leaves iVar untouched. LoadTextsFrom ignores the return
    /// value.
    /// </summary>
    static bool Load(string nodeName, XmlNode iNode_txt, XmlNode iNode_prms, ref txt_Message iVar)
    {
        XmlNode _nodeTxt = iNode_txt;
        XmlNode _nodePrms = iNode_prms.SelectSingleNode(nodeName);
        if (_nodePrms != null)
        {
            iVar.text = F.TryParseString(_nodeTxt.Attributes[nodeName], string.Empty);
        }
        else
        {
            return false;
        }
        if (_nodePrms != null)
        {
            iVar.height = F.TryParseFloat(_nodePrms.Attributes["height"], 0.5f);
            // Keeps height within 0.17 to 1: a value of 1.4 becomes 1, 0.1 becomes 0.17, and the
            // 0.5 fallback passes unchanged.
            if (iVar.height > 1f) {
                iVar.height = 1f;
            }
            else if (iVar.height < 0.17f) {
                iVar.height = 0.17f;
            }

            iVar.fontSize = F.TryParseFloat(_nodePrms.Attributes["fontSize"], 12f);
            iVar.spacing = F.TryParseFloat(_nodePrms.Attributes["spacing"], 0f);
            iVar.leading = F.TryParseFloat(_nodePrms.Attributes["leading"], 0f);
            iVar.alignmentX = F.TryParseInt(_nodePrms.Attributes["alignmentX"], 1);
            iVar.alignmentY = F.TryParseInt(_nodePrms.Attributes["alignmentY"], 1);
            iVar.wordWrap = F.TryParseBool(_nodePrms.Attributes["wordWrap"], true);
            iVar.textOffSet = F.TryParseVector2(_nodePrms.SelectSingleNode("textOffSet"), new Vector2(0f, 0f));
            iVar.textScale = F.TryParseVector3(_nodePrms.SelectSingleNode("textScale"), new Vector3(1f, 1f, 1f));
            // offSet and scale are separate from textOffSet and textScale. They are read from
            // their own child elements, and fadeinText falls back to false.
            iVar.offSet = F.TryParseVector2(_nodePrms.SelectSingleNode("offSet"), new Vector2(0f, 0f));
            iVar.scale = F.TryParseVector3(_nodePrms.SelectSingleNode("scale"), new Vector3(1f, 1f, 1f));
            iVar.fadeinText = F.TryParseBool(_nodePrms.Attributes["fadeinText"], false);
        }
        return true;
    }

    /// <summary>
    /// Uses the same success rule as the message overload. Here the return value matters, because
    /// the list loader below stops at the first false. template falls back to 2. There is no height
    /// clamp and no fade flag.
    /// </summary>
    static bool Load(string nodeName, XmlNode iNode_txt, XmlNode iNode_prms, ref txt_Tutorial iVar)
    {
        XmlNode _nodeTxt = iNode_txt;
        XmlNode _nodePrms = iNode_prms.SelectSingleNode(nodeName);
        if (_nodePrms != null)
        {
            iVar.text = F.TryParseString(_nodeTxt.Attributes[nodeName], string.Empty);
        }
        else
        {
            return false;
        }
        if (_nodePrms != null)
        {
            iVar.template = F.TryParseInt(_nodePrms.Attributes["template"], 2);
            iVar.fontSize = F.TryParseFloat(_nodePrms.Attributes["fontSize"], 12f);
            iVar.spacing = F.TryParseFloat(_nodePrms.Attributes["spacing"], 0f);
            iVar.leading = F.TryParseFloat(_nodePrms.Attributes["leading"], 0f);
            iVar.alignmentX = F.TryParseInt(_nodePrms.Attributes["alignmentX"], 1);
            iVar.alignmentY = F.TryParseInt(_nodePrms.Attributes["alignmentY"], 1);
            iVar.wordWrap = F.TryParseBool(_nodePrms.Attributes["wordWrap"], true);
            iVar.textOffSet = F.TryParseVector2(_nodePrms.SelectSingleNode("textOffSet"), new Vector2(0f, 0f));
            iVar.textScale = F.TryParseVector3(_nodePrms.SelectSingleNode("textScale"), new Vector3(1f, 1f, 1f));
            iVar.offSet = F.TryParseVector2(_nodePrms.SelectSingleNode("offSet"), new Vector2(0f, 0f));
            iVar.scale = F.TryParseVector3(_nodePrms.SelectSingleNode("scale"), new Vector3(1f, 1f, 1f));
        }
        return true;
    }

    /// <summary>
    /// Reads numbered entries nodeName_0, nodeName_1, ... in order and stops at the first missing
    /// params entry, so a gap (e.g. _0, _1, _3) drops _3 and everything after it. A second load
    /// that finds nodeName_0 replaces the list; one that finds none keeps it.
    /// </summary>
    static void Load(string nodeName, XmlNode iNode_txt, XmlNode iNode_prms, ref List<txt_Tutorial> iVar)
    {
        bool _loop = true;
        int _i = 0;
        while (_loop)
        {
            txt_Tutorial _loadedVar = new txt_Tutorial();
            // The third entry of tut_level_0 uses the key "tut_level_0_2". A false return ends the
            // loop, and the object created for that round is discarded without touching the list.
            _loop = Load(nodeName + "_" + _i, iNode_txt, iNode_prms, ref _loadedVar);
            if (_loop)
            {
                if (_i == 0)
                    iVar.Clear();
                iVar.Add(_loadedVar);
                _i++;
            }
        }
    }

    /// <summary>
    /// title comes from the attribute named "title". Every other attribute's value is appended to
    /// names in the order the element lists them, so the names of those attributes do not matter.
    /// XML still requires each of them to be distinct.
    /// </summary>
    static void Load(XmlNode iNode, ref txt_Credit iVar)
    {
        iVar.title = F.TryParseString(iNode.Attributes["title"], string.Empty);

        int _attrCount = iNode.Attributes.Count;
        // A new list is assigned on each call, so names never carry over between loads of the same
        // credit object.
        iVar.names = new List<string>();
        for (int _i = 0; _i < _attrCount; _i++)
        {
            XmlAttribute _attr = iNode.Attributes[_i];
            if (_attr.Name != "title")
            {
                iVar.names.Add(iNode.Attributes[_i].Value);
            }
        }
    }

    public static void LoadFromExternalFile()
    {
        // Application.dataPath + "/.." is the parent of the data folder, and the Localization
        // folder is looked up there.
        string _path = Application.dataPath + @"/..//Localization";
        string _filePath_Text = _path + @"/text.xml";
        string _filePath_Prms = _path + @"/text_prms.xml";
        
        // Nothing happens unless text.xml exists. In that case the external text is used whatever
        // the system language is, and only the params fallback depends on it.
        if (File.Exists(_filePath_Text))
        {
            string _textText = File.ReadAllText(_filePath_Text);
            if (File.Exists(_filePath_Prms))
            {
                string _textPrms = File.ReadAllText(_filePath_Prms);
                LoadTextsFrom(_textText, _textPrms);
            }
            else
            {
                // Without text_prms.xml, the built-in params for the detected language are used,
                // so the external text's sections and keys must match those names. This asset must
                // exist, just as in LoadTexts.
                string _fileName = GetLocalizationFileName();
                TextAsset _prmsAsset = (TextAsset)Resources.Load("tData/Common/" + _fileName + "_prms");
                LoadTextsFrom(_textText, _prmsAsset.text);
            }
        }
    }
}
