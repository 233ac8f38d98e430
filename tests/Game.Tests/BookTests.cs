/*
 * Tests of the spell book and the upgrade tree. In the book, only a learnt spell's button opens
 * its page, and the page draws its pattern trail over and over. In the tree, a spell button opens
 * a description window that spends spell points to raise a level, within the limits of level three
 * and the wizard's level. The scenes are built by hand with Ui, Make and Prefab, wiring each
 * controller's fields before the first frame starts them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class BookTests
    {
        /// <summary>
        /// Builds a book button with its own Animator, Image and child SpellImage, tied to the
        /// given book, so its fade flags and enabled state can be read.
        /// </summary>
        private static ButtonSpellBookController BookButton(string spell, SpellBookController book)
        {
            GameObject button = Ui(spell + "Button");
            button.AddComponent<Animator>();
            button.AddComponent<Image>();
            ButtonSpellBookController controller = button.AddComponent<ButtonSpellBookController>();
            controller.spellName = spell;
            controller.spellBookController = book;
            controller.SpellImage = Ui("SpellImage", button.transform).AddComponent<Image>();
            return controller;
        }

        [Fact]
        public void ALearntSpellRaisesItsButtonAndTheBookDrawsItsPatternAgainAndAgain()
        {
            World.NewGame();
            // The group is reached through GetInstance and is emptied before the buttons are made,
            // so only this test's two buttons belong to it.
            ButtonSpellBookGroup.GetInstance().ClearListButtonSpellBookController();
            SpellBookController book = Ui("SpellBook").AddComponent<SpellBookController>();
            book.gameObject.AddComponent<Animator>();
            book.spellPagePrefab = Prefab("SpellPage", true);
            SpellPageController page = book.spellPagePrefab.AddComponent<SpellPageController>();
            page.SpellNameText = Ui("SpellName", book.spellPagePrefab.transform);
            page.SpellNameText.AddComponent<Text>();
            page.StartPointForTrail = Ui("TrailStart", book.spellPagePrefab.transform);
            page.SpellTrailPrefab = Prefab("SpellTrail");
            page.SpellTrailPrefab.AddComponent<TrailRenderer>().time = 0.5f;
            page.SpellTrailPrefab.AddComponent<SpellPageTrailController>();
            // FireBall's pattern starts at local (5, 5, 0), and the shown page is expected to copy
            // that to its trail start.
            book.StartSpellPositions = new[] { new StartSpellPatternPosition { name = "FireBall", position = Ui("FireBallStart").transform } };
            book.StartSpellPositions[0].position.localPosition = new Vector3(5, 5, 0);
            ButtonSpellBookController fireBall = BookButton("FireBall", book);
            ButtonSpellBookController iceRock = BookButton("IceRock", book);
            EngineHost.RunFrame();
            Animator bookAnimator = book.GetComponent<Animator>();
            // After the first frame the book is open, and the IceRock button's animator is off,
            // matching a spell the new game has not learnt.
            Assert.True(bookAnimator.GetBool("IsOpened"));
            Assert.False(iceRock.GetAnimator().enabled);

            // Switching the unlearnt IceRock does not turn the page. Switching FireBall turns the
            // page, fades its own button up and fades the other button down.
            iceRock.SwitchButton();
            Assert.False(bookAnimator.GetBool("NextPage"));
            fireBall.SwitchButton();
            Assert.True(bookAnimator.GetBool("NextPage"));
            Assert.True(fireBall.GetAnimator().GetBool("FadeUp") && !fireBall.GetAnimator().GetBool("FadeDown"));
            Assert.True(iceRock.GetAnimator().GetBool("FadeDown") && !iceRock.GetAnimator().GetBool("FadeUp"));

            // The page is built during the next frame as the book's one child page, carrying
            // FireBall's name and start point.
            book.SetSpellTrail();
            EngineHost.RunFrame();
            SpellPageController shown = book.GetComponentsInChildren<SpellPageController>().Single();
            Assert.Equal("FireBall", shown.SpellNameText.GetComponent<Text>().text);
            Assert.Equal(new Vector3(5, 5, 0), shown.StartPointForTrail.transform.localPosition);
            // After 1.05 s one trail exists. After another 1.2 s it has reached local (425, -170,
            // 0), which is (25, -10, 0) times 17, and a second trail has started. About 0.6 s
            // later the first trail is destroyed, which == null detects.
            World.Run(1.05f);
            SpellPageTrailController trail = World.All<SpellPageTrailController>().Single();
            World.Run(1.2f);
            Assert.Equal(new Vector3(25, -10, 0) * 17, trail.transform.localPosition);
            Assert.Equal(2, World.All<SpellPageTrailController>().Length);
            World.Run(0.6f);
            Assert.True(trail == null);

            Ui("Close").AddComponent<SpellBookAnimController>().SpellBookAnimator = bookAnimator;
            World.Named("Close").GetComponent<SpellBookAnimController>().SpellBookEnd();
            Assert.True(bookAnimator.GetBool("Close"));
            // After the book closes, fading down every button except null is expected to leave
            // FireBall's FadeDown flag unset.
            ButtonSpellBookGroup.GetInstance().FadeDownAllExceptFor(null);
            Assert.False(fireBall.GetAnimator().GetBool("FadeDown"));
        }

        /// <summary>
        /// Builds a description window prefab. Its labels start with the prefixes the controller
        /// adds to, so level 1 reads "LV: 1". The icon sprites are named after spells plus Icon,
        /// which is how MagicBarrierIcon is expected to be chosen. There are three upgrade icons
        /// for levels 1 to 3, each black with its gain effect hidden, so a red channel of 1 marks a
        /// level that has been reached.
        /// </summary>
        private static SpellDescriptionController DescriptionPrefab()
        {
            GameObject window = Prefab("Description", true);
            window.AddComponent<Animator>();
            SpellDescriptionController description = window.AddComponent<SpellDescriptionController>();
            Text Label(string name, string text)
            {
                Text label = Ui(name, window.transform).AddComponent<Text>();
                label.text = text;
                return label;
            }
            description.Title = Label("Title", "");
            description.Description = Label("Text", "");
            description.SpellLevel = Label("Level", "LV: ");
            description.RequiredWizardLevel = Label("Required", "Requiered wizard level: ");
            description.SpellImage = Ui("Image", window.transform).AddComponent<Image>();
            description.AddLevel = Ui("AddLevel", window.transform).AddComponent<Button>();
            description.AudioButtonCancel = window.AddComponent<AudioSource>();
            description.AudioButtonUpgrade = window.AddComponent<AudioSource>();
            description.Icons = new[] { new Sprite { name = "FireBallIcon" }, new Sprite { name = "MagicBarrierIcon" } };
            description.iconUpgrades = Enumerable.Range(1, 3).Select(level =>
            {
                GameObject icon = Ui("Upgrade", window.transform);
                icon.AddComponent<Image>().color = new Color(0, 0, 0);
                IconUpgradeController upgrade = icon.AddComponent<IconUpgradeController>();
                upgrade.UpgradeLevel = level;
                upgrade.SpellName = Ui("Name", icon.transform).AddComponent<Text>();
                upgrade.EffectOnGain = Ui("Effect", icon.transform);
                upgrade.EffectOnGain.SetActive(false);
                return upgrade;
            }).ToArray();
            return description;
        }

        /// <summary>
        /// The cast needs Canvas to carry a RectTransform, so UpgradeTree creates Canvas with Ui
        /// before any button is made.
        /// </summary>
        private static ButtonSpellController TreeButton(string spell, SpellDescriptionController description)
        {
            GameObject button = Ui(spell + "Button");
            button.AddComponent<Button>();
            ButtonSpellController controller = button.AddComponent<ButtonSpellController>();
            controller.spellName = spell;
            controller.Description = description.gameObject;
            controller.cansvasTransform = (RectTransform)World.Named("Canvas").transform;
            controller.ButtonAudioSource = button.AddComponent<AudioSource>();
            return controller;
        }

        /// <summary>The upgrade tree scene with a button for each spell, each with its own
        /// description window.</summary>
        private static ButtonSpellController[] UpgradeTree(params string[] spells)
        {
            // The tree scene, the spell points label and all the buttons exist before the single
            // frame that starts them.
            Ui("Canvas");
            Make("UpgradeSpellTree").AddComponent<SceneUpgradeSpellController>();
            Ui("SpellPoints").AddComponent<Text>().gameObject.AddComponent<GuiSpellPointsController>();
            ButtonSpellController[] buttons = spells.Select(spell =>
            {
                SpellDescriptionController prefab = DescriptionPrefab();
                // Each window gets its own prefab, and every upgrade icon in it is labelled with
                // that window's spell.
                foreach (IconUpgradeController icon in prefab.iconUpgrades) icon.SpellName.text = spell;
                return TreeButton(spell, prefab);
            }).ToArray();
            EngineHost.RunFrame();
            return buttons;
        }

        /// <summary>
        /// Opens the button's window, runs the frame that creates it, and takes the last
        /// description World.All lists, expected to be the window just opened.
        /// </summary>
        private static SpellDescriptionController Open(ButtonSpellController button)
        {
            button.InitSpellWindowDescription();
            EngineHost.RunFrame();
            return World.All<SpellDescriptionController>().Last();
        }

        [Fact]
        public void ASpellButtonOpensItsDescriptionWhereTheSpellIsUpgraded()
        {
            GameControl control = World.NewGame();
            control.WizardLevel = 8;
            // Wizard level 8 with one point lets MagicBarrier go from level 1 to 2 once. The
            // requirement shown then rises from 8 to 10.
            control.WizardSpellPoints = 1;

            ButtonSpellController[] buttons = UpgradeTree("MagicBarrier", "IceRock");
            SpellDescriptionController description = Open(buttons[0]);

            Assert.Equal("MagicBarrier", description.Title.text);
            Assert.Equal("MagicBarrierIcon", description.SpellImage.sprite.name);
            Assert.Equal(SpellsDescriptions.spellsDescriptions["MagicBarrier"], description.Description.text);
            Assert.Equal("LV: 1", description.SpellLevel.text);
            Assert.Equal("Requiered wizard level: 8", description.RequiredWizardLevel.text);
            Assert.Equal("1", World.Named("SpellPoints").GetComponent<Text>().text);
            // While a window is open every tree button is disabled, and only the level 1 icon is
            // lit.
            Assert.All(buttons, b => Assert.False(b.GetComponent<Button>().interactable));
            Assert.Equal(new[] { 1f, 0f, 0f }, description.iconUpgrades.Select(i => i.GetComponent<Image>().color.r));

            description.UpgradeSpellLevel();
            Assert.Equal(2, control.GetSpellData("MagicBarrier").spellLevel);
            Assert.Equal("LV: 2", description.SpellLevel.text);
            Assert.Equal("Requiered wizard level: 10", description.RequiredWizardLevel.text);
            Assert.Equal("0", World.Named("SpellPoints").GetComponent<Text>().text);
            Assert.True(description.iconUpgrades[1].EffectOnGain.activeSelf);
            // An upgrade saves the wizard's data to playerWizardData.dat under persistentDataPath.
            Assert.True(File.Exists(Application.persistentDataPath + "/playerWizardData.dat"));
            // With no points left and the wizard below level 10, the second upgrade keeps the
            // level at 2 and only flashes the requirement.
            description.UpgradeSpellLevel();
            Assert.Equal(2, control.GetSpellData("MagicBarrier").spellLevel);
            Assert.True(description.GetComponent<Animator>().GetBool("RequiredWizardLevelFlash"));

            // Hiding the window enables the buttons again, and after 1.2 s the window is
            // destroyed.
            description.HideDescription();
            Assert.All(buttons, b => Assert.True(b.GetComponent<Button>().interactable));
            World.Run(1.2f);
            Assert.True(description == null);
        }

        [Fact]
        public void ASpellIsNotUpgradedPastItsLevelThreeOrAheadOfTheWizard()
        {
            GameControl control = World.NewGame();
            control.WizardSpellPoints = 2;
            control.WizardLevel = 4;
            // MagicBarrier already at level 3 shows no required level, has its upgrade button
            // disabled, and ignores UpgradeSpellLevel.
            control.GetSpellData("MagicBarrier").spellLevel = 3;

            ButtonSpellController[] buttons = UpgradeTree("MagicBarrier", "FireBall");

            SpellDescriptionController top = Open(buttons[0]);
            Assert.Equal("", top.RequiredWizardLevel.text);
            Assert.False(top.AddLevel.interactable);
            top.UpgradeSpellLevel();
            // FireBall at level 1 with wizard level 4 is refused as well. Both points stay
            // unspent, and the window flashes the requirement.
            SpellDescriptionController ahead = Open(buttons[1]);
            ahead.UpgradeSpellLevel();

            Assert.Equal(3, control.GetSpellData("MagicBarrier").spellLevel);
            Assert.Equal(1, control.GetSpellData("FireBall").spellLevel);
            Assert.Equal(2, control.WizardSpellPoints);
            Assert.True(ahead.GetComponent<Animator>().GetBool("RequiredWizardLevelFlash"));
        }
    }
}
