/*
 * Tests that game data assets and small helper components give the results the rest of the game
 * relies on. Each test either loads a fixture through Game.LoadRes or builds the objects in code.
 * It runs their setup (Init, DefManager.Init, LoadLanguage) before the lookups that setup feeds,
 * then asserts on what those lookups return. Several tests check state that carries across calls:
 * a second Init, a cached animation set, a language switch, or an animator whose clip set gets
 * replaced. Message delivery to components goes through Host, from the EngineTest base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PRIDALIN.DQ2.Tests
{
    public class DataDefTests : EngineTest
    {
        [Fact]
        public void UIStyleMakesFontsCrispOnceAndLooksUpByIndex()
        {
            UIStyle style = Game.LoadRes<UIStyle>("Tests/UIStyle");
            Font font = style.fonts[0].dynamicFont;
            // Starting from Bilinear shows that Init switches the font texture to Point. Resetting
            // it before the second Init shows that Init does this only once per style.
            font.material.mainTexture.filterMode = FilterMode.Bilinear;
            style.Init();
            Assert.Equal(FilterMode.Point, font.material.mainTexture.filterMode);
            font.material.mainTexture.filterMode = FilterMode.Bilinear;
            style.Init();
            Assert.Equal(FilterMode.Bilinear, font.material.mainTexture.filterMode);

            // Lookups index by enum value. In this fixture, WaterBlue's colour has green 0.5, font
            // type 1 gives the second font entry, size type 0 gives size 12 and damage style 0
            // gives font size 8.
            Assert.Equal(0.5f, style.GetLabelColor(UILabelColorType.WaterBlue).color.g);
            Assert.Same(style.fonts[1], style.GetLabelFont((UILabelFontType)1));
            Assert.Equal(12, style.GetLabelSize((UILabelSizeType)0).size);
            Assert.Equal(8, style.GetDamageStyle((UIInGameLabelType)0).fontSize);
            // An enum value with no matching entry, including a negative one, gives null rather
            // than throwing.
            Assert.Null(style.GetLabelSize((UILabelSizeType)1));
            Assert.Null(style.GetLabelColor((UILabelColorType)(-1)));
            Assert.Null(style.GetLabelStrokeColor((UILabelStrokeType)0));
        }

        /// <summary>
        /// Records each message it receives as text, so the order and arguments of forwarded events
        /// can be compared. The drag delta prints as (1, 2) through the stub Vector2.ToString.
        /// </summary>
        class Receiver : MonoBehaviour
        {
            public List<string> got = new List<string>();
            void OnClick() { got.Add("click"); }
            void OnHover(bool isOver) { got.Add("hover " + isOver); }
            void OnDrag(Vector2 delta) { got.Add("drag " + delta); }
        }

        [Fact]
        public void UIPassthroughForwardsEventsToTargetAndChildren()
        {
            var target = new GameObject("Target");
            var child = new GameObject("Child");
            child.transform.SetParent(target.transform);
            Receiver onTarget = target.AddComponent<Receiver>();
            Receiver onChild = child.AddComponent<Receiver>();
            UIPassthrough passthrough = new GameObject("ClickArea").AddComponent<UIPassthrough>();

            // With no target set, nothing is forwarded.
            Host.Send(passthrough.gameObject, "OnClick");
            Assert.Empty(onTarget.got);

            passthrough.target = target.transform;
            Host.Send(passthrough.gameObject, "OnClick");
            Host.Send(passthrough.gameObject, "OnHover", false);
            Host.Send(passthrough.gameObject, "OnDrag", new Vector2(1, 2));
            Assert.Equal(new[] { "click", "hover False", "drag (1, 2)" }, onTarget.got);
            // The child records the same sequence, so each event reaches the target's children as
            // well as the target.
            Assert.Equal(onTarget.got, onChild.got);
        }

        [Fact]
        public void RewardDataIsEmptyOnlyWhenNothingIsGranted()
        {
            // Balances, the valid flag and an empty items array are not grants, so this reward
            // still counts as empty.
            var reward = new RewardData { items = new ItemInst[0], newGoldBalance = 50, newGemBalance = 3, valid = true };
            Assert.True(reward.IsEmpty());
            // A level-up record counts only once levelsGained is above zero.
            reward.levelUpData = new CharacterLevelUpData();
            Assert.True(reward.IsEmpty());
            reward.levelUpData.levelsGained = 1;
            Assert.False(reward.IsEmpty());

            // Any one of gear, a chest reward, gold or xp on its own makes the reward non-empty.
            Assert.False(new RewardData { gear = new[] { new GearInstance() } }.IsEmpty());
            Assert.False(new RewardData { chestRewardInsts = new[] { new ChestRewardInst() } }.IsEmpty());
            Assert.False(new RewardData { gold = 1 }.IsEmpty());
            Assert.False(new RewardData { xp = 1 }.IsEmpty());
        }

        [Fact]
        public void MonsterDefsIndexTheirDefsAndReadTheirTexts()
        {
            MonsterDefs defs = Game.LoadRes<MonsterDefs>("Defs/MonsterDefs");
            MonsterDef gob = defs.GetDefOfId(0);
            Assert.Null(defs.GetDefOfId(42));

            Assert.Equal("Lil Gob", gob.Name);
            Assert.Equal("The smallest of the goblins, and the loudest.", gob.Description);
            Assert.Equal("Goblin Brawler", gob.SubTitle);
            Assert.Equal("Greenwood", gob.FoundIn);
            // After the language switch the same def returns the German name, so the text follows
            // the loaded language on each read.
            LocalizationManager.LoadLanguage(LocalizedLanguage.German, false);
            Assert.Equal("Kleiner Gob", gob.Name);

            Assert.Equal(2, gob.DropletRolls);
            Assert.Equal(3, defs.GetDefOfId(1).DropletRolls);
            // Fire has a 0.5 modifier in the fixture; a damage type with no entry gives 0.
            Assert.Equal(0.5f, gob.GetDamageModifier(DamageType.Fire));
            Assert.Equal(0f, gob.GetDamageModifier(DamageType.Ice));

            // CopyValues takes hp, damage and rarity from def 1 but keeps the target's own id of
            // 9.
            var copy = new MonsterDef { id = 9 };
            copy.CopyValues(defs.GetDefOfId(1));
            Assert.Equal((9, 25f, 4f, MonsterRarity.Elite), (copy.id, copy.hp, copy.damage, copy.rarity));
        }

        [Fact]
        public void MonsterDefRulesOnRepeatedIdsModifiersAndMastery()
        {
            // Two defs sharing an id make the load throw ArgumentException. Two modifier entries
            // with the same (default) damage type make Init throw it too.
            Assert.Throws<ArgumentException>(() => Game.LoadRes<MonsterDefs>("Tests/DuplicateMonsterDefs"));
            Assert.Throws<ArgumentException>(() => new MonsterDef
            {
                damageModifiers = new[] { new MonsterDamageModifiers(), new MonsterDamageModifiers() }
            }.Init());

            // Magical maps to the magic subtype icon; an unknown enum value gives an empty string,
            // not null.
            Assert.Equal("icon_damage_subtype_magic", new MonsterDamageModifiers { damageType = DamageType.Magical }.SpriteName);
            Assert.Equal(string.Empty, new MonsterDamageModifiers { damageType = (DamageType)99 }.SpriteName);

            var offsets = new MonsterOffsets { attackRadius = 2, headOffset = new Vector2(1, 3) };
            // The clone keeps headOffset.y of 3 after the source's offset is zeroed, so later
            // changes to the source don't reach it.
            MonsterOffsets clone = offsets.Clone();
            offsets.headOffset = Vector2.zero;
            Assert.Equal((2f, 3f), (clone.attackRadius, clone.headOffset.y));

            MonsterMasteryKillDef mastery = Game.LoadRes<MonsterMasteryKillDef>("Tests/MonsterMasteryKillDef");
            // The mastery table is keyed by rarity, and the fixture holds two rarities.
            Assert.Equal(10, mastery.monsterMasteryKillDef[MonsterRarity.Rare].killsTier1);
            Assert.Equal(2, mastery.monsterMasteryKillDef.Count);
        }

        [Fact]
        public void MonsterDefLoadsItsAnimsOnceUntilUnloaded()
        {
            MonsterDef gob = Game.LoadRes<MonsterDefs>("Defs/MonsterDefs").GetDefOfId(0);
            // GetAnims loads on the first call and returns that same instance until
            // UnloadDependencies; after that a new one is loaded. A def without animations gives
            // null.
            MonsterAnimations anims = gob.GetAnims();
            Assert.True(anims.hasDeath && anims.hasAbility && !anims.hasBlock);
            Assert.Same(anims, gob.GetAnims());

            gob.UnloadDependencies();
            Assert.NotSame(anims, gob.GetAnims());

            Assert.Null(Game.LoadRes<MonsterDefs>("Defs/MonsterDefs").GetDefOfId(1).GetAnims());
        }

        [Fact]
        public void MonsterAnimationsFillAnimatorAndAbilityChoices()
        {
            MonsterAnimations anims = Game.LoadRes<MonsterAnimations>("MonsterAnims/MonsterAnim_0");
            // Init derives abilityWeights (3 and 1 in this fixture) and the matching ability names
            // from the two abilities.
            anims.Init();
            Assert.Equal(new[] { 3, 1 }, anims.abilityWeights);
            Assert.Equal(new[] { MonsterAnimations.ABILITY_0, MonsterAnimations.ABILITY_1 }, anims.abilityChoices);

            var animator = new TinyAnimator();
            // The stale entry is gone afterwards, so SetMonsterAnimationClips replaces the
            // animator's clips rather than adding to them. The fixture has no block clip, so none
            // is added.
            animator.clips["stale"] = new TinyAnimationClip();
            anims.SetMonsterAnimationClips(animator);
            Assert.Equal(new[] { "idle", "walk", "ability_0", "ability_1", "death" }, animator.clips.Keys);
            Assert.Same(anims.walk, anims.GetClipForEditor(MonsterAnimations.WALK));
            // A known name with no clip and an unknown name both give null.
            Assert.Null(anims.GetClipForEditor(MonsterAnimations.BLOCK));
            Assert.Null(anims.GetClipForEditor("nope"));

            // With a single ability, Init still sets hasAbility but leaves abilityWeights null.
            // Setting clips then leaves only that ability's entry.
            var single = new MonsterAnimations { ability_0 = new MonsterAbilityData { animation = anims.idle } };
            single.Init();
            Assert.True(single.hasAbility);
            Assert.Null(single.abilityWeights);
            single.SetMonsterAnimationClips(animator);
            Assert.Equal(new[] { "ability_0" }, animator.clips.Keys);
        }

        [Fact]
        public void MinecartDefGivesSevenKeysInEnumOrder()
        {
            // Seven anims, one per MinecartAnimType name. Keys come back as the enum names in
            // declared order, with the clips in the same order.
            var anims = Enumerable.Range(0, 7).Select(i => new MinecartAnim { clips = new FgBgClips() }).ToList();
            var def = new MinecartDef { mineCartAnims = anims };
            def.GetKeysAndClips(out string[] keys, out List<FgBgClips> clips);
            Assert.Equal(Enum.GetNames(typeof(MinecartAnimType)), keys);
            Assert.Equal(anims.Select(a => a.clips), clips);
        }

        [Fact]
        public void PlayerEffectsPickFootstepsAndFillAnimators()
        {
            // Builds a footstep effect whose play clip carries the given name, so added clips can
            // be identified by key.
            Func<string, FootstepEffect> step = n => new FootstepEffect { playClip = new TinyAnimationClip { Name = n } };
            var effects = new PlayerEffectsDef { dust = step("dust"), shadow = step("shadow"), liquid = step("liquid") };
            var animator = new TinyAnimator();
            effects.AddClips(animator);
            Assert.Equal(new[] { "dust", "shadow", "liquid" }, animator.clips.Keys);
            Assert.Same(effects.liquid, effects.GetEffect(FootStepType.Liquid));
            // An enum value with no effect falls back to dust.
            Assert.Same(effects.dust, effects.GetEffect((FootStepType)7));

            // Once running is set, the effect's own AddClips leaves the animator with only the
            // running clip: the earlier keys are gone and the play clip is not added.
            effects.shadow.running = new TinyAnimationClip { Name = "run" };
            effects.shadow.AddClips(animator);
            Assert.Equal(new[] { "run" }, animator.clips.Keys);
        }

        [Fact]
        public void PaletteRefsFindPalettesByNameAndGear()
        {
            // DefManager.Init receives gear 7 (body) and gear 8 (head, hair) so palette lookups
            // can resolve gear ids. Gear 7 matches 7_palette by id, while gear 8 maps to
            // hair_palette through its hair subtype.
            GameDefs defs = ScriptableObject.CreateInstance<GameDefs>();
            defs.gearDefs.Add(new GearDef { id = 7, type = GearType.Body });
            defs.gearDefs.Add(new GearDef { id = 8, type = GearType.Head, subtype = GearSubtype.Hair });
            DefManager.Init(defs);
            PaletteRefs refs = Game.LoadRes<PaletteRefs>("Tests/PaletteRefs");

            Assert.Equal("player_palette", refs.GetPlayerPalette().name);
            Assert.Equal("7_palette", refs.GetPaletteForGearDefId(7).name);
            Assert.Equal("hair_palette", refs.GetPaletteForGearDefId(8).name);

            // Adding a palette already held returns false. A new sprite is accepted, and so is a
            // second new sprite with the same name, so the name alone does not make it a
            // duplicate.
            Assert.False(refs.AddPalette(refs.GetPlayerPalette()));
            Assert.True(refs.AddPalette(new Sprite { name = "9_palette" }));
            Assert.True(refs.AddPalette(new Sprite { name = "9_palette" }));
        }
    }
}
