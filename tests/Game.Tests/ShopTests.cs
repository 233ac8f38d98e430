/*
 * Covers the magic shop, the wizard's equipment slots and the coin store. Slot builds a
 * WizardSlotController with a SpriteRenderer and one named sprite per item. Item builds a shop
 * button with its description panel, next-button animator, price text and gain effect. Shop joins
 * two hat items to one hat slot, one shared equipped mark and one
 * ElementShopDescriptionController. In these tests ShowElement on a button chooses which item the
 * description panel shows, and BuyItem, EquipItem and UnequipItem follow it. The store tests open
 * a StoreController through ButtonStoreController and buy Soomla currency packs, which pay only
 * after Market.PayNextPurchaseForTest.
 */
using System.IO;
using System.Linq;
using Soomla.Store;
using Soomla.Store.GoldenCoin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Each sprite is named after its item plus Sprite, so the tests can tell which item a slot
        /// shows from renderer.sprite.name.
        /// </summary>
        private static WizardSlotController Slot(string name, params string[] items)
        {
            GameObject slot = Make(name);
            slot.AddComponent<SpriteRenderer>();
            WizardSlotController controller = slot.AddComponent<WizardSlotController>();
            controller.AllPossibleItemsOnSlot = items;
            controller.ItemsSprite = items.Select(item => new Sprite { name = item + "Sprite" }).ToArray();
            return controller;
        }

        /// <summary>
        /// PrizeText is a child of the button, so hiding the price after a purchase shows up in its
        /// activeSelf.
        /// </summary>
        private static ItemController Item(string name, WizardSlotController slot, GameObject equipped, ElementShopDescriptionController description)
        {
            GameObject button = Ui(name);
            button.AddComponent<Image>();
            ButtonShopElementController element = button.AddComponent<ButtonShopElementController>();
            element.ShopElementName = name;
            element.ShopElement = description.gameObject;
            element.NextButtonShopElement = Ui("NextButton");
            element.NextButtonShopElement.AddComponent<Animator>();
            ItemController item = button.AddComponent<ItemController>();
            item.wizardSlotController = slot;
            item.Equiped = equipped;
            item.PrizeText = Ui("Price", button.transform);
            item.PrizeText.AddComponent<Text>();
            item.EffectOnGain = Prefab("BuyEffect");
            return item;
        }

        /// <summary>The magic shop with the hat slot's two items, their shared equipped mark and the
        /// description panel.</summary>
        private static ItemController[] Shop(out ElementShopDescriptionController description)
        {
            description = Ui("Description").AddComponent<ElementShopDescriptionController>();
            description.ItemName = Ui("Name", description.transform).AddComponent<Text>();
            description.ItemPrice = Ui("Price", description.transform).AddComponent<Text>();
            // The equipped mark lists both hats and starts hidden. Later it is expected under
            // whichever hat is worn.
            GameObject equipped = Ui("Equipped");
            equipped.AddComponent<EquipedItemsController>().ItemsListName = new[] { "HatBlue", "HatRed" };
            equipped.SetActive(false);
            WizardSlotController hat = Slot("HatSlot", "HatBlue", "HatRed");
            var items = new[] { Item("HatBlue", hat, equipped, description), Item("HatRed", hat, equipped, description) };
            // One frame lets the new components start, which fills in the price texts before the
            // tests read them.
            EngineHost.RunFrame();
            return items;
        }

        [Fact]
        public void AnItemIsBoughtOnlyWithEnoughGold()
        {
            GameControl control = World.NewGame();
            control.WizardGold = 100;
            ItemController[] items = Shop(out ElementShopDescriptionController description);
            // HatBlue costs 50, so 100 gold buys it and leaves exactly 50, which the test expects
            // to be too little for HatRed.
            Assert.Equal("50", items[0].PrizeText.GetComponent<Text>().text);

            items[0].GetComponent<ButtonShopElementController>().ShowElement();
            Assert.Equal("HatBlue", description.ItemName.text);
            Assert.Equal("50", description.ItemPrice.text);
            description.BuyItem();
            Assert.Equal(50, control.WizardGold);
            Assert.True(control.FindShopElementData("HatBlue").bought);
            Assert.False(items[0].PrizeText.activeSelf);
            // The test expects a bought item's button tint to change to this exact color and the
            // purchase to be saved to file at once.
            Assert.Equal((Color)new Color32(255, 69, 250, 255), items[0].GetComponent<Image>().color);
            Assert.True(File.Exists(Application.persistentDataPath + "/playerWizardData.dat"));

            items[1].GetComponent<ButtonShopElementController>().ShowElement();
            description.BuyItem();
            Assert.Equal(50, control.WizardGold);
            Assert.False(control.FindShopElementData("HatRed").bought);
            Assert.True(items[1].PrizeText.activeSelf);
        }

        [Fact]
        public void OneItemOfASlotIsWornAndShownOnTheWizard()
        {
            GameControl control = World.NewGame();
            ItemController[] items = Shop(out ElementShopDescriptionController description);
            SpriteRenderer hat = items[0].wizardSlotController.GetComponent<SpriteRenderer>();
            // Equipping an item that is not bought does nothing: the slot gets no sprite, the item
            // gets no equipped flag and no save file is written.
            items[1].GetComponent<ButtonShopElementController>().ShowElement();
            description.EquipItem();
            Assert.Null(hat.sprite);
            Assert.False(control.FindShopElementData("HatRed").equipped);
            Assert.False(File.Exists(Application.persistentDataPath + "/playerWizardData.dat"));

            // Both hats are marked bought directly in GameControl, bypassing BuyItem, so only
            // equipping is under test.
            control.FindShopElementData("HatBlue").bought = control.FindShopElementData("HatRed").bought = true;
            items[0].GetComponent<ButtonShopElementController>().ShowElement();
            description.EquipItem();
            // Equipping HatRed after HatBlue takes over the slot. It shows HatRed's sprite at
            // sorting order 6, HatBlue is no longer equipped, and the shared mark moves under
            // HatRed's button.
            items[1].GetComponent<ButtonShopElementController>().ShowElement();
            description.EquipItem();
            Assert.Equal("HatRedSprite", hat.sprite.name);
            Assert.Equal(6, hat.sortingOrder);
            Assert.False(control.FindShopElementData("HatBlue").equipped);
            Assert.True(control.FindShopElementData("HatRed").equipped);
            Assert.Same(items[1].transform, items[1].Equiped.transform.parent);

            // ShowItem only previews HatBlue on the wizard. BackToPreviousItem brings back the
            // worn HatRed without changing what is equipped.
            items[0].ShowItem();
            Assert.Equal("HatBlueSprite", hat.sprite.name);
            items[0].BackToPreviousItem();
            Assert.Equal("HatRedSprite", hat.sprite.name);
            // UnequipItem acts on the element shown last, HatRed, and clears its sprite, its flag
            // and the mark.
            description.UnequipItem();
            Assert.Null(hat.sprite);
            Assert.False(control.FindShopElementData("HatRed").equipped);
            Assert.False(items[1].Equiped.activeSelf);
        }

        [Fact]
        public void ASavedItemIsWornAgainBehindOrInFrontOfTheWizard()
        {
            GameControl control = World.NewGame();
            // CloakGreen is saved as bought and equipped before any slot exists, so the slot has
            // to apply it during its first frame.
            control.FindShopElementData("CloakGreen").bought = true;
            control.FindShopElementData("CloakGreen").equipped = true;
            WizardSlotController cloak = Slot("CloakSlot", "CloakGreen", "CloakPurple");
            WizardSlotController enemyCloak = Slot("EnemyCloakSlot", "CloakGreen");
            // The enemy slot lists the same cloak but is expected to stay empty.
            enemyCloak.IsEnemy = true;
            WizardSlotController hat = Slot("HatSlot", "HatBlue");
            // The hat slot starts with a sprite from the scene. After a preview and
            // BackToPreviousItem it ends with none, because nothing is equipped there.
            hat.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "SceneHat" };
            EngineHost.RunFrame();
            hat.ShowItem(control.FindShopElementData("HatBlue"));
            hat.BackToPreviousItem();
            Assert.Null(hat.GetComponent<SpriteRenderer>().sprite);

            SpriteRenderer renderer = cloak.GetComponent<SpriteRenderer>();
            Assert.Equal("CloakGreenSprite", renderer.sprite.name);
            // The cloak's sorting order of 4 is lower than the hat's 6.
            Assert.Equal(4, renderer.sortingOrder);
            Assert.Null(enemyCloak.GetComponent<SpriteRenderer>().sprite);
        }

        [Fact]
        public void ShopButtonsOpenAndCloseTheItemLists()
        {
            World.NewGame();
            ItemController[] items = Shop(out _);
            ButtonShopElementController element = items[0].GetComponent<ButtonShopElementController>();
            Animator next = element.NextButtonShopElement.GetComponent<Animator>();
            AllShopElementsController all = Ui("AllElements").AddComponent<AllShopElementsController>();
            all.gameObject.AddComponent<Animator>();
            all.MainShopElementAnimator = Ui("Main").AddComponent<Animator>();
            all.TouchScrollController = Make("Touch").AddComponent<TouchHandlerForScrolling>();
            all.TouchScrollController.ScrollBarScene = Ui("Scrollbar").AddComponent<Scrollbar>();
            all.FirstButtonShopElement = items[0].gameObject;
            all.AllButtonsContent = new[] { items[0].gameObject, items[1].gameObject };
            // 0.6 is the scroll position to come back to. ActivateButtonElement sets it to 0, and
            // BackToMainShopMenu restores 0.6.
            all.TouchScrollController.targetValue = 0.6f;

            all.ActivateButtonElement();
            Assert.Equal(0, all.TouchScrollController.targetValue);
            element.ShowAllElements();
            Assert.False(next.GetBool("Hide"));
            Assert.True(element.ShopElement.activeSelf);
            // The next button's Animator is put in its hide state before
            // ShowNextButtonShopElement, which is then expected to set Show.
            next.stateName = "ButtonShopElementHide";
            element.ShowNextButtonShopElement();
            Assert.True(next.GetBool("Show"));
            // HideNextButtonShopElement sets Hide and also deactivates the description panel that
            // ShowAllElements had activated.
            element.HideNextButtonShopElement();
            Assert.True(next.GetBool("Hide"));
            Assert.False(element.ShopElement.activeSelf);

            all.BackToMainShopMenu();
            Assert.Equal(0.6f, all.TouchScrollController.targetValue);
            Assert.True(all.GetComponent<Animator>().GetBool("Back") && all.MainShopElementAnimator.GetBool("Show"));
            // DeactivateAllContent hides every button in AllButtonsContent as well as the list
            // object itself.
            all.DeactivateAllContent();
            Assert.False(items[0].gameObject.activeSelf || all.gameObject.activeSelf);
        }

        [Fact]
        public void SlotAnimatorsGetTheTriggersTheirRulesAllow()
        {
            World.NewGame();
            WizardSlotsAnimatorsController slots = Make("Slots").AddComponent<WizardSlotsAnimatorsController>();
            slots.WizardHatSlotAnimator = Make("Hat").AddComponent<Animator>();
            slots.WizardShoulderSlotAnimator = Make("Shoulder").AddComponent<Animator>();
            slots.WizardRelicSlotAnimator = Make("Relic").AddComponent<Animator>();
            slots.WizardCloakSlotAnimator = Make("Cloak").AddComponent<Animator>();
            Animator[] all = { slots.WizardHatSlotAnimator, slots.WizardShoulderSlotAnimator, slots.WizardRelicSlotAnimator, slots.WizardCloakSlotAnimator };
            // Got reads one trigger from the hat, shoulder, relic and cloak animators, in that
            // order.
            bool[] Got(string trigger) => all.Select(a => a.GetBool(trigger)).ToArray();

            foreach (string trigger in new[] { "ToThrow", "ToPrepareThrow", "ToBlock", "ToIdle" }) slots.ActivateTrigger(trigger);
            slots.ActivateTriggerRelicAndCloak("ToCast");

            // Read from the expected arrays: ToThrow and ToBlock reach the hat and shoulder,
            // ToPrepareThrow reaches only the shoulder, ToIdle reaches all four, and
            // ActivateTriggerRelicAndCloak reaches only the relic and cloak.
            Assert.Equal(new[] { true, true, false, false }, Got("ToThrow"));
            Assert.Equal(new[] { false, true, false, false }, Got("ToPrepareThrow"));
            Assert.Equal(new[] { true, true, false, false }, Got("ToBlock"));
            Assert.Equal(new[] { true, true, true, true }, Got("ToIdle"));
            Assert.Equal(new[] { false, false, true, true }, Got("ToCast"));
        }

        /// <summary>
        /// Opens the store through its button and returns the single StoreController, so a second
        /// ShowStore must not open another. The Gold text is created first because the tests read
        /// the gold shown there after a purchase.
        /// </summary>
        private static StoreController Store()
        {
            Ui("Gold").AddComponent<Text>();
            ButtonStoreController button = Ui("ButtonStore", Ui("Canvas").transform).AddComponent<ButtonStoreController>();
            button.StorePrefab = Prefab("Store", true);
            button.StorePrefab.AddComponent<Animator>();
            button.StorePrefab.AddComponent<StoreController>();
            EngineHost.RunFrame();
            button.ShowStore();
            button.ShowStore();
            EngineHost.RunFrame();
            return World.All<StoreController>().Single();
        }

        [Fact]
        public void TheStoreOpensOnceAndAnUnpaidPackAddsNoGold()
        {
            GameControl control = World.NewGame();

            StoreController store = Store();
            // Neither an unpaid real pack nor an unknown product id may add gold, so it stays at
            // 0.
            store.BuyCoinsOfBag(GoldenCoinAssets.FIFTYCOIN_PACK_PRODUCT_ID);
            store.BuyCoinsOfBag("no_such_pack");

            Assert.Same(World.Named("Canvas").transform, store.transform.parent);
            // Once the store is open, Soomla is initialized with four currency packs of 10, 50,
            // 200 and 500 coins.
            Assert.True(SoomlaStore.Initialized);
            Assert.Equal(new[] { 10, 50, 200, 500 }, StoreInfo.CurrencyPacks.Select(p => p.CurrencyAmount));
            Assert.Equal(0, control.WizardGold);
        }

        [Fact]
        public void APackThatIsPaidAddsItsCoinsWhileTheStoreIsOpen()
        {
            GameControl control = World.NewGame();
            StoreController store = Store();

            // The paid 200-coin pack credits 200 gold, updates the Gold text and survives the
            // reset and reload.
            Market.PayNextPurchaseForTest();
            store.BuyCoinsOfBag(GoldenCoinAssets.TWOHUNDCOIN_PACK_PRODUCT_ID);

            Assert.Equal(200, control.WizardGold);
            Assert.Equal("200", World.Named("Gold").GetComponent<Text>().text);
            EngineHost.Reset();
            Assert.Equal(200, World.AddGameControl().WizardGold);
            // After the reset no store is open, so a paid ten-coin purchase leaves the reloaded
            // 200 gold unchanged.
            Market.PayNextPurchaseForTest();
            StoreInventory.BuyItem(GoldenCoinAssets.TENCOIN_PACK_PRODUCT_ID);
            Assert.Equal(200, GameControl.instance.WizardGold);
        }
    }
}
