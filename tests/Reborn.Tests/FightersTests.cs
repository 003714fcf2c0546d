/*
 * Tests the fighter screens and developer tools: class unlock icons, training progress bars, the
 * two-skill and building tooltips, the fighter skill editor, the matchmaking row, and the statue,
 * skin and weapon testers. Each test builds its components with Make and Child, so every field is
 * set before Awake runs. It then drives time with Engine.Run or Engine.Frame, presses keys or
 * buttons, and asserts on what became visible. The helpers Fighter, Bars and Slot build the shared
 * fixtures, and the base constructor gives each test fresh game data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Reborn.Characters;
using Reborn.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightersTests : GameTest
{
    /// <summary>
    /// Builds a two-handed fighter with training 3; each named active skill gets its 1-based
    /// position as its level, so Fighter("Charge", "Missing", "Slash") gives Charge 1, Missing 2
    /// and Slash 3.
    /// </summary>
    private static FighterData Fighter(params string[] _active)
    {
        // Training 3 is the value the training-bar test expects the front slider to fill to.
        FighterData fighter = new FighterData { type = FighterTypes.TWO_HANDED, visualPrefab = "Barbarian", training = 3 };
        for (int i = 0; i < _active.Length; i++)
        {
            fighter.activeSkills.Add(_active[i], i + 1);
        }
        return fighter;
    }

    [Fact]
    public void UnitIcon_UnlockedAtTheRequiredHqGreyedBelowItAndFades()
    {
        Make<FighterManager>();
        // With HQ at 5, unlock group 2 of the loaded table is open and group 3 is not, since group
        // 3's label asks for HQ level 7.
        GameFSM.gameData.hqLevel = 5;
        FighterTypeUnlockSO table = Resources.Load<FighterTypeUnlockSO>("FighterTypeUnlock");
        Material disabled = new Material();
        // A factory, so each call makes a separate icon with its own images and label; the
        // disabled material is shared so the locked icon can be checked against it by reference.
        Func<ClassIconStatue> icon = () => Make<ClassIconStatue>(c =>
        {
            c.disabledMaterial = disabled;
            c.fighterImage = Child<Image>(c);
            c.fighterTypeImage = Child<Image>(c);
            c.hqLevel = Child<Text>(c);
            // Both images are listed so that both get the unlocked or locked tint.
            c.imagesToModify = new[] { c.fighterImage, c.fighterTypeImage };
        });
        ClassIconStatue open = icon();
        open.Initialize(table, table.unlockGroups[2]);
        Assert.NotNull(open.fighterTypeImage.sprite);
        // An unlocked icon keeps its images untouched: no material, white colour, and the HQ label
        // hidden.
        Assert.All(open.imagesToModify, i => Assert.True(i.material == null && i.color == Color.white));
        Assert.False(open.hqLevel.gameObject.activeSelf);

        ClassIconStatue locked = icon();
        locked.Initialize(table, table.unlockGroups[3]);
        // A locked icon swaps in the disabled material, turns both images black, and shows the HQ
        // level it needs.
        Assert.All(locked.imagesToModify, i => Assert.True(i.material == disabled && i.color == Color.black));
        Assert.Equal("HQ level 7 required", locked.hqLevel.text);
        Assert.True(locked.hqLevel.gameObject.activeSelf);

        // The fade has not reached half alpha at 0.26 s but has at 0.32 s, so it ends between
        // those two times at 0.5.
        locked.ChangeAlpha();
        Engine.Run(0.26f);
        Assert.NotEqual(0.5f, locked.fighterImage.color.a, 3);
        Engine.Run(0.06f);
        Assert.Equal(0.5f, locked.fighterImage.color.a, 3);
    }

    /// <summary>
    /// Both sliders run from 0 to 5. The front slider is moved to (4, 2, 0) so the spawned
    /// particles' position can be compared with it.
    /// </summary>
    private static TrainingProgressSlider Bars(CityFighter _fighter, bool _animated, GameObject _particles, AudioClip _sound)
    {
        TrainingProgressSlider bars = Make<TrainingProgressSlider>(b =>
        {
            b.trainFrontSlider = Child<Slider>(b);
            b.trainBackSlider = Child<Slider>(b);
            b.trainFrontSlider.maxValue = b.trainBackSlider.maxValue = 5;
            b.trainFrontSlider.transform.position = new Vector3(4, 2, 0);
        });
        bars.Initialize(_fighter, _animated, Ease.Linear, _particles, _sound);
        return bars;
    }

    [Fact]
    public void TrainingBars_FillAtOnceOrAnimatedAndShowTheLossNearWithSoundAndParticles()
    {
        // These managers are what Initialize uses for timing, the sound clip and the particle
        // spawn.
        Make<TimeManager>();
        Make<SoundManager>();
        Make<ParticleSystemManager>();
        GameObject particles = new GameObject("Sparks");
        AudioClip sound = new AudioClip();
        CityFighter fighter = Make<CityFighter>(f => f.Data = Fighter());
        // A loss three days away counts as far, so the back slider stays hidden; the later
        // two-hour value counts as near.
        fighter.Data.trainingLossDate = DateTime.UtcNow.AddDays(3);

        // Without animation the bar shows training 3 after one frame, plays the clip once and
        // clones the particle prefab at the front slider's position.
        TrainingProgressSlider now = Bars(fighter, false, particles, sound);
        Assert.False(now.trainBackSlider.gameObject.activeSelf);
        Engine.Frame();
        Assert.Equal(3f, now.trainFrontSlider.value);
        Assert.Equal(new[] { sound }, Engine.PlayedClips);
        Assert.Equal(new Vector3(4, 2, 0), UnityEngine.Object.FindObjectsOfType<GameObject>().Single(g => g.name == "Sparks(Clone)").transform.position);

        // With linear easing the value is between 1 and 2 after 0.26 s and full at 3 after 0.52 s;
        // the null clip adds nothing to PlayedClips, which is why the count is only 2 later on.
        TrainingProgressSlider animated = Bars(fighter, true, null, null);
        Engine.Run(0.26f);
        Assert.InRange(animated.trainFrontSlider.value, 1f, 2f);
        Engine.Run(0.26f);
        Assert.Equal(3f, animated.trainFrontSlider.value);

        fighter.Data.trainingLossDate = DateTime.UtcNow.AddHours(2);
        // When the loss is near, the back slider keeps the current level 3 and the front slider
        // settles one level lower, at 2.
        TrainingProgressSlider loss = Bars(fighter, true, null, sound);
        Assert.True(loss.trainBackSlider.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(3f, loss.trainBackSlider.value);
        Assert.Equal(2f, loss.trainFrontSlider.value);
        Assert.Equal(2, Engine.PlayedClips.Count);
        // Initializing the same bar again plays the clip again, bringing the count to three.
        loss.Initialize(fighter, true, Ease.Linear, null, sound);
        Engine.Run(1.1f);
        Assert.Equal(3, Engine.PlayedClips.Count);
    }

    [Fact]
    public void Tooltips_ShowTwoLoadedActiveSkillsOrNoneAndTheBuildingTexts()
    {
        Make<FighterManager>();
        TwoSkillTooltip tooltip = Make<TwoSkillTooltip>(t =>
        {
            t.skill1 = Child<Image>(t);
            t.descr1 = Child<Text>(t);
            t.skill2 = Child<Image>(t);
            t.descr2 = Child<Text>(t);
        });
        // The button needs a RectTransform because Show takes its transform cast to RectTransform.
        TwoSkillTooltipButton button = Make<TwoSkillTooltipButton>(b => b.gameObject.AddComponent<RectTransform>());
        button.transform.position = new Vector3(10, 0, 0);

        // Points the button at a fighter and shows the tooltip above it with a (0, 5) offset; the
        // button at (10, 0, 0) puts the tooltip at (10, 5, 0).
        Func<FighterData, Tooltip> show = _f =>
        {
            button.fighterData = _f;
            return tooltip.Show((RectTransform)button.transform, new Vector2(0, 5), ToolTipManager.TOOLTIP_POSITION.TOP, null);
        };
        // "Missing" is expected to be skipped, so the second description belongs to Slash, the
        // next skill that loads, at level 3.
        Assert.Same(tooltip, show(Fighter("Charge", "Missing", "Slash")));
        Assert.Equal(new Vector3(10, 5, 0), tooltip.transform.position);
        Assert.Equal("Charges for 25 damage. (active skill)", tooltip.descr1.text);
        Assert.Equal("Slashes for 16 damage. (active skill)", tooltip.descr2.text);
        Assert.True(tooltip.skill2.sprite != null && tooltip.skill2.gameObject.activeSelf && tooltip.descr2.gameObject.activeSelf);

        // A fighter with no active skills gets the fallback text, and both skill icons are hidden.
        show(Fighter());
        Assert.Equal("No skills yet", tooltip.descr1.text);
        Assert.False(tooltip.skill1.gameObject.activeSelf || tooltip.skill2.gameObject.activeSelf);

        // The unlock tooltip reads the target building's name and description keys and shows their
        // localized texts.
        UnlockTooltip unlock = Make<UnlockTooltip>(t => { t.infoTitle = Child<Text>(t); t.infoDesc = Child<Text>(t); });
        BuildingTooltipButton target = Make<BuildingTooltipButton>(b => b.gameObject.AddComponent<RectTransform>());
        target.building = Make<Building>(b => { b.nameKey = "BUILDING_FORGE"; b.descriptionKey = "BUILDING_FORGE_DESC"; });
        unlock.Show((RectTransform)target.transform, Vector2.zero, ToolTipManager.TOOLTIP_POSITION.TOP, null);
        Assert.Equal(new[] { "Forge", "Forges weapons and armour." }, new[] { unlock.infoTitle.text, unlock.infoDesc.text });
    }

    /// <summary>
    /// Builds one skill slot under the given parent. The dropdown has five options, 0 to 4, so its
    /// value can be used directly as a skill level.
    /// </summary>
    private static SkillDevelopmentInfo Slot(UnlockTypes _type, Component _parent)
    {
        return Make<SkillDevelopmentInfo>(s =>
        {
            s.unlockType = _type;
            s.skillIcon = Child<Image>(s);
            s.nameLabel = Child<Text>(s);
            s.descriptionLabel = Child<Text>(s);
            s.levelDropdown = Child<Dropdown>(s);
            s.levelDropdown.options = Enumerable.Range(0, 5).Select(i => new Dropdown.OptionData(i.ToString())).ToList();
            s.selectSkillButton = Child<Button>(s);
            s.cleanSkill = Child<Button>(s);
        }, _parent.transform);
    }

    [Fact]
    public void SkillEditor_ShowsLevelsPicksReplacesAndClearsSkills()
    {
        Make<FighterManager>();
        FighterDeveloperWindow window = Make<FighterDeveloperWindow>(w =>
        {
            // The row template sits under its own child transform of the picker, so the cloned
            // rows share that parent, which is read back as the list.
            w.skillsWindow = Child<SkillSelectionDevelopmentWindow>(w);
            w.skillsWindow.selectButton = Child<Button>(w);
            w.skillsWindow.unselectButton = Child<Button>(w);
            w.skillsWindow.closeButton = Child<Button>(w);
            w.skillsWindow.skillRowTemplate = Make<SkillSelectionDevelopmentRow>(r =>
            {
                r.icon = Child<Image>(r);
                r.nameLabel = Child<Text>(r);
                r.descriptionLabel = Child<Text>(r);
                r.background = Child<Image>(r);
                r.button = Child<Button>(r);
            }, Child<Transform>(w.skillsWindow));
            // Slot order is fixed: slots[0] and slots[1] are the two active slots and slots[2] is
            // the passive slot.
            w.skillSlots = new[] { Slot(UnlockTypes.ActiveSkill1, w), Slot(UnlockTypes.ActiveSkill2, w), Slot(UnlockTypes.PassiveSkill1, w) };
        });
        SkillSelectionDevelopmentWindow picker = window.skillsWindow;
        SkillDevelopmentInfo[] slots = window.skillSlots;
        // "Broken" is an active skill name that is expected not to load; Dodge is added as a
        // passive at level 0.
        FighterData fighter = Fighter("Charge", "Broken");
        fighter.passiveSkills.Add("Dodge", 0);
        window.Open(fighter, null);

        Assert.Equal(new[] { "Charge", "Charges for 25 damage." }, new[] { slots[0].nameLabel.text, slots[0].descriptionLabel.text });
        Assert.Equal(1, slots[0].levelDropdown.value);
        Assert.Equal("Dodge", slots[2].nameLabel.text);
        // Changing the dropdown writes the level back into activeSkills and rewrites the
        // description, from 25 to 35 damage.
        slots[0].levelDropdown.value = 3;
        Assert.Equal(3, fighter.activeSkills["Charge"]);
        Assert.Equal("Charges for 35 damage.", slots[0].descriptionLabel.text);

        // A skill that fails to load shows a red error label and the clean button; cleaning it
        // removes the key and resets the slot label to its unlock-type name.
        Assert.Equal("<color=red>ERROR LOADING SKILL: Broken</color>", slots[1].nameLabel.text);
        Assert.True(slots[1].cleanSkill.gameObject.activeSelf);
        slots[1].cleanSkill.onClick.Invoke();
        Assert.Equal(new[] { "Charge" }, fighter.activeSkills.Keys);
        Assert.Equal("ActiveSkill2", slots[1].nameLabel.text);

        // The active picker lists only the loadable active skills. Picking Slash and pressing
        // Select replaces Charge in slot 0 and keeps Charge's level, 3.
        slots[0].selectSkillButton.onClick.Invoke();
        Transform list = picker.skillRowTemplate.transform.parent;
        SkillSelectionDevelopmentRow[] rows = list.GetComponentsInChildren<SkillSelectionDevelopmentRow>();
        Assert.Equal(new[] { "Charge", "Slash" }, rows.Select(r => r.nameLabel.text));
        rows[1].button.onClick.Invoke();
        picker.selectButton.onClick.Invoke();
        Assert.Equal(new Dictionary<string, int> { { "Slash", 3 } }, fighter.activeSkills);
        Assert.Equal("Slash", slots[0].nameLabel.text);

        // After Unselect, opening the picker again and pressing Select, then Close, leaves slot 0
        // empty and showing its unlock-type name.
        slots[0].selectSkillButton.onClick.Invoke();
        picker.unselectButton.onClick.Invoke();
        slots[0].selectSkillButton.onClick.Invoke();
        picker.selectButton.onClick.Invoke();
        picker.closeButton.onClick.Invoke();
        Assert.Empty(fighter.activeSkills);
        Assert.Equal("ActiveSkill1", slots[0].nameLabel.text);

        // The passive picker's list holds two children while open. After Close, pressing Select
        // and Unselect leaves one child and keeps the passive skill.
        slots[2].selectSkillButton.onClick.Invoke();
        Assert.Equal(2, list.childCount);
        picker.closeButton.onClick.Invoke();
        picker.selectButton.onClick.Invoke();
        picker.unselectButton.onClick.Invoke();
        Assert.Equal(1, list.childCount);
        Assert.Single(fighter.passiveSkills);
    }

    [Fact]
    public void MatchmakingRow_ShowsThePlayerAndAttackStartsTheFightAgainstThem()
    {
        GameFSM fsm = Boot();
        List<string> states = new List<string>();
        // Records every state the game state machine enters after the boot frame.
        fsm.fsm.OnStateChange += (_old, _new) => states.Add(_new.name);
        DeveloperMenu menu = Make<DeveloperMenu>();
        PlayerMatchmakingDeveloperRow row = Make<PlayerMatchmakingDeveloperRow>(r =>
        {
            r.userLabel = Child<Text>(r);
            r.fameLabel = Child<Text>(r);
            r.uploadIdLabel = Child<InputField>(r);
            r.userId = Child<InputField>(r);
            r.attackButton = Child<Button>(r);
        });
        // The row shows the username, the score2 value as fame, the upload id and the user id, in
        // that order.
        row.Initialize(new LeaderboardPlayerInfo { userId = "u7", username = "Brutus", score2 = 1200, gameDataUploadId = "up-9" }, new MultiplayerEvent());
        Assert.Equal(new[] { "Brutus", "1200", "up-9", "u7" }, new[] { row.userLabel.text, row.fameLabel.text, row.uploadIdLabel.text, row.userId.text });
        // Attack is expected to pass through City into MultiplayerCombat, store the rival's user
        // id, and hide the developer menu.
        row.attackButton.onClick.Invoke();
        Assert.Equal(new[] { "City", "MultiplayerCombat" }, states);
        Assert.Equal("u7", fsm.RivalUserId);
        Assert.False(menu.gameObject.activeSelf);
    }

    [Fact]
    public void Testers_StatueTallyLoggedAndLockedTypesNeverRolled()
    {
        Make<FighterManager>();
        StatueSO statue = Resources.Load<StatueSO>("Statues/Fighter_Statue_Marble");
        Make<OpenStatueTester>(t => t.statue = statue);
        Engine.PressGUIButton("STATUES");
        Engine.Frame();
        // The tester logs one line. All integers in it must add up to 1000, and every fighter type
        // name must appear in it.
        string tally = Assert.Single(Engine.Logs);
        Assert.Equal(1000, System.Text.RegularExpressions.Regex.Matches(tally, @"\d+").Sum(m => int.Parse(m.Value)));
        Assert.All(Enum.GetNames(typeof(FighterTypes)), t => Assert.Contains(t, tally));

        // Given statue level 3 and this type list, the roll is expected to give SWORD_SHIELD at
        // meta level 3.
        FighterData rolled = FighterManager.Instance.GetRandomStatueFighter(statue, 3, new List<FighterTypes> { FighterTypes.SPEAR, FighterTypes.SWORD_SHIELD });
        Assert.Equal(FighterTypes.SWORD_SHIELD, rolled.type);
        Assert.Equal(3, rolled.GetMetaLevel());
    }

    [Fact]
    public void Testers_SkinsHelmetColoursAndWeaponPreview()
    {
        // Adds a MeshRenderer, so the object's material colours can be read back.
        Func<Component, Renderer> rendered = _c => _c.gameObject.AddComponent<MeshRenderer>();
        HelmetColorsScriptableObject red = ScriptableObject.CreateInstance<HelmetColorsScriptableObject>();
        red.color1 = Color.red;
        HelmetColorsScriptableObject clear = ScriptableObject.CreateInstance<HelmetColorsScriptableObject>();
        clear.color1 = Color.clear;
        // The fixed skin sets only helmetColor2, to green, so the F key's effect is visible on
        // _Color2.
        SkinConfigScriptableObject fixedSkin = ScriptableObject.CreateInstance<SkinConfigScriptableObject>();
        fixedSkin.skinConfig.helmetColor2 = Color.green;
        SkinTester tester = Make<SkinTester>(t =>
        {
            t.fixedConfig = fixedSkin;
            t.helmetColorToTest = new[] { red, clear };
            t.helmet = rendered(Child<Transform>(t)).gameObject;
            // The gladiator template gets equipment, a visual configurator and one rendered item,
            // which GetItem(SlotType.Head) is expected to return.
            FighterEquipment gladiator = Child<FighterEquipment>(t);
            gladiator.gameObject.AddComponent<FighterVisualAspectConfigurator>();
            gladiator.items = new[] { rendered(Child<Transform>(gladiator)).gameObject };
            t.originalGladiator = gladiator.gameObject;
        });
        Func<GameObject, string, Color> tint = (_g, _p) => _g.GetComponent<Renderer>().material.GetColor(_p);
        // FindObjectOfType skips inactive objects, so once Space has hidden the original this
        // finds the spawned copy.
        Func<string, Color> head = _p => tint(UnityEngine.Object.FindObjectOfType<FighterEquipment>().GetItem(SlotType.Head), _p);
        Engine.PressKey(KeyCode.Space);
        Engine.Frame();
        Assert.False(tester.originalGladiator.activeSelf);
        Assert.NotEqual(Color.white, head("_Color1"));
        Engine.PressKey(KeyCode.F);
        Engine.Frame();
        Assert.Equal(Color.green, head("_Color2"));
        Assert.Equal(Color.green, tint(tester.helmet, "_Color2"));
        // Each H press moves to the next helmet preset and wraps after the last, giving red,
        // clear, then red again.
        foreach (Color expected in new[] { Color.red, Color.clear, Color.red })
        {
            Engine.PressKey(KeyCode.H);
            Engine.Frame();
            Assert.Equal(expected, tint(tester.helmet, "_Color1"));
        }

        Texture albedo = new Texture2D(1, 1);
        Material look = new Material { color = Color.yellow };
        Material own = new Material();
        look.SetTexture("_MainTex", new Texture2D(1, 1));
        own.SetTexture("_MainTex", albedo);
        // The weapon starts with its own material and is given a replacement material to take the
        // look from.
        WeaponShowForWhatsNew weapon = Make<WeaponShowForWhatsNew>(w => { w.materialToChangeTo = look; w.rotate = true; rendered(w).sharedMaterial = own; });
        Engine.Run(1f);
        Material shown = weapon.GetComponent<Renderer>().material;
        // The shown material takes the replacement's colour but keeps the weapon's own albedo
        // texture. With rotate on, the yaw reaches 100 degrees after one second.
        Assert.Equal(Color.yellow, shown.color);
        Assert.Same(albedo, shown.GetTexture("_MainTex"));
        Assert.Equal(100f, weapon.transform.localEulerAngles.y, 1);
    }
}
