// The console example's scenes: what Unity's scene files would hold. Each builder makes the
// objects of src/ with every field set; Host sends Awake once the scene is built.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Builds the console example's two scenes in code, standing in for Unity's scene files. Register
/// hands one builder per scene name to Host, which runs it when that scene starts. Each builder
/// creates named GameObjects through small helpers (Node, Label, Picture, Tap, Field, Panel), adds
/// the src/ components and fills their fields with the objects made. It also wires each button's
/// onClick to a component method. Object names and parents matter outside this class: Commands
/// finds buttons and fields by path, and Changes reports every active Text, Image sprite and Toggle
/// by that path.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Program starts with "MainScene"; each name maps to the builder that fills that scene.
        Host.RegisterScene("MainScene", BuildMainScene);
        Host.RegisterScene("GameScene", BuildGameScene);
    }

    #region MainScene
    static void BuildMainScene()
    {
        AddSoundManager();
        // A root object, so its name begins every path below it, e.g. "Main Canvas/StartButton";
        // Commands accepts the full path or any ending after a slash.
        GameObject canvas = Node("Main Canvas", null);
        MainUI mainUI = canvas.AddComponent<MainUI>();
        // The listener is bound to this MainUI instance, so pressing the object named StartButton
        // calls mainUI.StartButton.
        Tap("StartButton", canvas, mainUI.StartButton);
        Tap("InstructionsButton", canvas, mainUI.InstructionsButton);
        Tap("OpenAdmin", canvas, mainUI.OpenAdmin);
        Tap("ExitButton", canvas, mainUI.ExitButton);
        mainUI.LoadingImage = Picture("LoadingImage", canvas, "Loading");
        // Picture takes no active flag, so the image is built active and then switched off.
        mainUI.LoadingImage.gameObject.SetActive(false);

        // Built inactive, so nothing below it is active in the hierarchy: Commands cannot press
        // its buttons, and Changes lists none of its texts until it is turned on.
        mainUI.InstructionsPanel = Node("InstructionsPanel", canvas, false);
        Label("Instructions", mainUI.InstructionsPanel, "Tap the computer for coins, buy CPU, Ram and GPU parts and assemble them on the motherboard.");
        Tap("ExitInstruction", mainUI.InstructionsPanel, mainUI.ExitInstruction);

        mainUI.AdminPanel = Node("AdminPanel", canvas, false);
        // Active itself but under the inactive AdminPanel, so it shows only once AdminPanel is on.
        mainUI.HandlePanel = Node("HandlePanel", mainUI.AdminPanel);
        // The type command finds these by their InputField component, e.g. "type CoinField 500".
        mainUI.coinField = Field("CoinField", mainUI.HandlePanel);
        mainUI.gemField = Field("GemField", mainUI.HandlePanel);
        mainUI.levelField = Field("LevelField", mainUI.HandlePanel);
        Tap("DoneHandling", mainUI.HandlePanel, mainUI.DoneHandling);
        Tap("InitGame", mainUI.HandlePanel, mainUI.InitGame);
        mainUI.PasswordField = Field("PasswordField", mainUI.AdminPanel);
        Tap("Login", mainUI.AdminPanel, mainUI.Login);
        Tap("ExitAdmin", mainUI.AdminPanel, mainUI.ExitAdmin);
        // Panel builds it inactive, with a Text at child 0.
        mainUI.MessagePanel = Panel("MessagePanel", mainUI.AdminPanel);

        // Root objects with no fields set here; only their components are added.
        Node("SceneLinker", null).AddComponent<SceneLinker>();
        Node("AdManager", null).AddComponent<AdManager>();
    }
    #endregion

    #region GameScene
    static void BuildGameScene()
    {
        AddSoundManager();
        GameObject managers = Node("Managers", null);
        DataManager dataManager = Node("DataManager", managers).AddComponent<DataManager>();
        QuestManager questManager = Node("QuestManager", managers).AddComponent<QuestManager>();
        ShopManager shopManager = Node("ShopManager", managers).AddComponent<ShopManager>();
        StatusManager statusManager = Node("StatusManager", managers).AddComponent<StatusManager>();
        FloatingText floatingText = Node("FloatingText", managers).AddComponent<FloatingText>();
        CustomizeDataManager looks = Node("CustomizeDataManager", managers).AddComponent<CustomizeDataManager>();
        RandomBox randomBox = Node("RandomBox", managers).AddComponent<RandomBox>();
        UIManager uiManager = Node("UIManager", managers).AddComponent<UIManager>();
        PlayerLevel playerLevel = Node("PlayerLevel", managers).AddComponent<PlayerLevel>();
        IAPManager iapManager = Node("IAPManager", managers).AddComponent<IAPManager>();
        // Gets the QuestManager's GameObject, not the component.
        dataManager.questManager = questManager.gameObject;

        // HUD
        GameObject hud = Node("HUD", null);
        uiManager.coinDisplayer = Label("Coin", hud);
        uiManager.cpcDisplayer = Label("PerClick", hud);
        uiManager.cpsDisplayer = Label("PerSec", hud);
        uiManager.curStateDisplayer = Label("Computer", hud);
        playerLevel.LevelText = Label("Level", hud);
        playerLevel.ExpText = Label("EXP", hud);
        playerLevel.expBar = Picture("EXPBar", hud, "EXP Bar");
        // Tap runs first with no listener because the OverClock component exists only once the
        // object does; its method is then attached on the next line.
        OverClock overClock = Tap("UseOverclock", hud, null).AddComponent<OverClock>();
        overClock.GetComponent<Button>().onClick.AddListener(overClock.UseOverclock);
        // Tap's object already carries the Image that Picture made, so the gauge is the button's
        // own image. Changes prints its fill as a percentage when under 1, e.g. 0.25 shows as
        // "UseOverclock Button 25%".
        overClock.gauge = overClock.GetComponent<Image>();
        overClock.questManager = questManager.gameObject;
        Tap("MenuButton", hud, uiManager.MenuButton);
        Tap("TuneButton", hud, uiManager.TuneButton);
        Tap("OpenState", hud, uiManager.OpenState);

        // The game view: the computer, the laptop and the disk.
        GameObject view = Node("GameView", null);
        // Same two-step wiring as the overclock button: make the button, add Clicker, then attach
        // Clicked.
        Clicker clicker = Tap("Computer", view, null).AddComponent<Clicker>();
        clicker.GetComponent<Button>().onClick.AddListener(clicker.Clicked);
        // These pictures get null sprites, so Changes lists nothing for them until a sprite is
        // assigned.
        looks.CurrentCase = Picture("Case", clicker.gameObject, null);
        looks.CurrentMonitor = Picture("Monitor", clicker.gameObject, null);
        looks.CurrentKeyboard = Picture("Keyboard", clicker.gameObject, null);
        Laptop laptop = Node("Laptop", view).AddComponent<Laptop>();
        laptop.LaptopName = "Laptop";
        looks.CurrentLaptop = Picture("LaptopImage", laptop.gameObject, null);
        // The same object as the Image held in looks.CurrentLaptop.
        laptop.LaptopImage = looks.CurrentLaptop.gameObject;
        Disk disk = Tap("DiskButton", view, null).AddComponent<Disk>();
        disk.GetComponent<Button>().onClick.AddListener(disk.GetReward);
        disk.diskDisplayer = Label("Saved", disk.gameObject);
        uiManager.diskButton = disk.gameObject;

        // Prefabs is inactive, so these templates never show in Changes or command matching. Their
        // own active flags are true, and GameObject.Clone copies that flag to each copy.
        GameObject prefabs = Node("Prefabs", null, false);
        floatingText.floatingText = Node("FloatingText", prefabs);
        Label("Text", floatingText.floatingText);
        floatingText.floatingImage = Node("FloatingImage", prefabs);
        Picture("Gem", floatingText.floatingImage, "Gem");
        floatingText.computer = clicker.gameObject;
        floatingText.laptop = laptop.gameObject;
        floatingText.overClockImage = overClock.gameObject;

        // Like the canvases below, a root built inactive and handed to UIManager.
        uiManager.MenuSlots = Node("MenuSlots", null, false);
        Tap("OpenStatus", uiManager.MenuSlots, uiManager.OpenStatus);
        Tap("ToShop", uiManager.MenuSlots, uiManager.ToShop);
        Tap("ToCustomize", uiManager.MenuSlots, uiManager.ToCustomize);
        Tap("ToQuest", uiManager.MenuSlots, uiManager.ToQuest);
        Tap("ToUpgrade", uiManager.MenuSlots, uiManager.ToUpgrade);
        Tap("ToMenu", uiManager.MenuSlots, uiManager.ToMenu);
        Tap("ResetButton", uiManager.MenuSlots, uiManager.ResetButton);

        uiManager.stateCanvas = Node("StateCanvas", null, false);
        uiManager.gpuDisplayer = Label("Coefs", uiManager.stateCanvas);
        uiManager.diskDisplayer = Label("Disk", uiManager.stateCanvas);
        Tap("ExitState", uiManager.stateCanvas, uiManager.ExitState);

        uiManager.QuestPanel = Node("QuestPanel", null, false);
        questManager.gemQuestText = Label("Gem Quest", uiManager.QuestPanel);
        Tap("ExitQuest", uiManager.QuestPanel, uiManager.ExitQuest);

        uiManager.UpgradePanel = Node("UpgradePanel", null, false);
        laptop.costText = Label("Laptop Cost", uiManager.UpgradePanel);
        // Tap returns the button object, so the Text is its child at
        // "UpgradePanel/UpgradeLaptop/Label".
        laptop.UpgradeButtonText = Label("Label", Tap("UpgradeLaptop", uiManager.UpgradePanel, laptop.UpgradeLaptop));
        Tap("ExitUpgrade", uiManager.UpgradePanel, uiManager.ExitUpgrade);

        uiManager.tuneCanvas = Node("TuneCanvas", null, false);
        MotherBoard board = BuildMotherBoard(uiManager.tuneCanvas);
        // The out argument stores the list's Content object in randomBox.CPUlist; AddParts then
        // creates the CPU items under it.
        board.CPUcanvas = PartList("CPUCanvas", out randomBox.CPUlist);
        board.RamCanvas = PartList("RamCanvas", out randomBox.Ramlist);
        board.GPUcanvas = PartList("GPUCanvas", out randomBox.GPUlist);
        // Must come after the three PartList calls. AddParts reads CPUlist, Ramlist and GPUlist as
        // parents; before then they are null, and Node would make the items root objects.
        AddParts(randomBox);

        uiManager.StatusCanvas = BuildStatus(statusManager);
        uiManager.ShopCanvas = BuildShop(shopManager, iapManager);
        BuildRandomBox(randomBox);
        uiManager.CustomizeCanvas = BuildCustomize(looks, laptop.gameObject);
    }

    static MotherBoard BuildMotherBoard(GameObject tuneCanvas)
    {
        MotherBoard board = Node("MotherBoard", tuneCanvas).AddComponent<MotherBoard>();
        GameObject parent = board.gameObject;
        board.curState = Label("Current", parent);
        board.statusDisplay = Label("New", parent);
        board.rateDisplay = Label("Rate", parent);
        board.shieldDisplay = Label("Shields", parent);
        // A bare Toggle with no Image or Text, so Changes reports it as on or off, and Commands
        // can press it like a button.
        board.shieldToggle = Node("Shield", parent).AddComponent<Toggle>();
        board.CPUslot = Picture("CPUSlot", parent, null).gameObject;
        board.RamSlot = Picture("RamSlot", parent, null).gameObject;
        board.GPUSlot = Picture("GPUSlot", parent, null).gameObject;
        Tap("ChangeCPU", parent, board.ChangeCPU);
        Tap("ChangeRam", parent, board.ChangeRam);
        Tap("ChangeGPU", parent, board.ChangeGPU);
        Tap("Assemble", parent, board.Assemble);
        Tap("CloseCanvas", parent, board.CloseCanvas);
        board.messagePanel = Panel("MessagePanel", parent);
        // Relies on Panel adding its Text as the panel's first child.
        board.message = board.messagePanel.transform.GetChild(0).GetComponent<Text>();
        return board;
    }

    /// <summary>
    /// A list canvas: its items sit four levels below it, under the content.
    /// </summary>
    static GameObject PartList(string name, out GameObject content)
    {
        GameObject canvas = Node(name, null, false);
        CPU_UI list = canvas.AddComponent<CPU_UI>();
        list.canvas = canvas;
        list.coin = Label("Coin", canvas);
        Tap("Exit", canvas, list.Exit);
        // Item paths then read like "CPUCanvas/Scroll View/Viewport/Content/Single Core".
        content = Node("Content", Node("Viewport", Node("Scroll View", canvas)));
        return canvas;
    }

    /// <summary>
    /// Five of each part: the first three assemble for sure, the last three hardly ever; the
    /// special box draws from the fifth on.
    /// </summary>
    static void AddParts(RandomBox randomBox)
    {
        string[] cpus = { "Single Core", "Dual Core", "Quad Core", "Hexa Core", "Octa Core" };
        string[] rams = { "2GB Ram", "4GB Ram", "8GB Ram", "16GB Ram", "32GB Ram" };
        string[] gpus = { "1GB GPU", "2GB GPU", "4GB GPU", "8GB GPU", "16GB GPU" };
        // Parallel arrays indexed by i; cost, speed and box rate all rise or fall together along
        // the five tiers.
        int[] costs = { 10, 100, 1000, 10000, 100000 };
        int[] speeds = { 2, 5, 12, 30, 80 };
        int[] rates = { 40, 20, 10, 5, 0 };
        int[] boxRates = { 30, 20, 10, 5, 2 };
        float[] coefs = { 1.2f, 1.5f, 2f, 3f, 5f };
        GameObject image;
        for (int i = 0; i < 5; i++)
        {
            // Every item has children named "Purchase" and "Use", so a bare "Purchase" names up to
            // fifteen buttons; Commands needs an ending such as "Single Core/Purchase".
            CPU cpu = Item<CPU>(cpus[i], randomBox.CPUlist, out image);
            cpu.CPUname = cpus[i];
            cpu.cost = costs[i];
            cpu.coinsPerClick = speeds[i];
            cpu.successRate = rates[i];
            cpu.randomBoxRate = boxRates[i];
            cpu.CPUImg = image;
            cpu.cpuDisplayer = Label("Info", cpu.gameObject);
            Tap("Purchase", cpu.gameObject, cpu.PurchaseCPU);
            Tap("Use", cpu.gameObject, cpu.UseCPU);

            Ram ram = Item<Ram>(rams[i], randomBox.Ramlist, out image);
            ram.RamName = rams[i];
            ram.cost = costs[i];
            // Integer division: speeds 2, 5, 12, 30, 80 give 1, 2, 6, 15, 40 coins per second.
            ram.coinPerSecond = speeds[i] / 2;
            ram.successRate = rates[i];
            ram.randomBoxRate = boxRates[i];
            ram.ramImg = image;
            ram.ramDisplayer = Label("Info", ram.gameObject);
            Tap("Purchase", ram.gameObject, ram.PurchaseRam);
            Tap("Use", ram.gameObject, ram.UseRam);

            GPU gpu = Item<GPU>(gpus[i], randomBox.GPUlist, out image);
            gpu.gpuName = gpus[i];
            // GPUs cost twice the tier price, from 20 to 200000.
            gpu.cost = costs[i] * 2;
            gpu.cpuCoefficient = coefs[i];
            gpu.ramCoefficient = coefs[i];
            // Integer halving: rates 40, 20, 10, 5, 0 become 20, 10, 5, 2, 0.
            gpu.successRate = rates[i] / 2;
            gpu.randomBoxRate = boxRates[i];
            gpu.GPUImg = image;
            gpu.gpuDisplayer = Label("Info", gpu.gameObject);
            Tap("Purchase", gpu.gameObject, gpu.PurchaseGPU);
            Tap("Use", gpu.gameObject, gpu.UseGPU);
        }
    }

    static T Item<T>(string name, GameObject content, out GameObject image) where T : MonoBehaviour, new()
    {
        GameObject item = Node(name, content);
        // The child "Image" shows a sprite named after the part, e.g. "Dual Core".
        image = Picture("Image", item, name).gameObject;
        return item.AddComponent<T>();
    }

    static GameObject BuildStatus(StatusManager statusManager)
    {
        GameObject canvas = Node("StatusCanvas", null, false);
        statusManager.statCanvas = canvas;
        statusManager.powerText = Slot("Power Slot", canvas, statusManager);
        statusManager.criticalText = Slot("Critical Slot", canvas, statusManager);
        statusManager.luckText = Slot("Luck Slot", canvas, statusManager);
        statusManager.diskText = Slot("Disk Slot", canvas, statusManager);
        statusManager.statusPoint = Label("Status Point", canvas);
        statusManager.explanationText = Label("Explanation", canvas);
        Tap("Exit", canvas, statusManager.Exit);
        return canvas;
    }

    /// <summary>
    /// All four Upgrade buttons call the same statusManager.UpgradeButton; nothing here passes
    /// which slot was pressed.
    /// </summary>
    static Text Slot(string name, GameObject canvas, StatusManager statusManager)
    {
        GameObject slot = Node(name, canvas);
        Tap("Upgrade", slot, statusManager.UpgradeButton);
        return Label("Level", slot);
    }

    static GameObject BuildShop(ShopManager shopManager, IAPManager iapManager)
    {
        GameObject canvas = Node("ShopCanvas", null, false);
        ShopUI shopUI = canvas.AddComponent<ShopUI>();
        shopUI.shopCanvas = canvas;
        shopUI.gemText = Label("Gems", canvas);
        shopManager.ShopCanvas = canvas;
        iapManager.ShopUI = canvas;
        // Every Buy button calls shopManager.PurchaseItem; the item names "1", "1 (1)", "2", "3"
        // and "4" are what PurchaseItem can read from the parent.
        ShopItem("1", "Random Box : 8 Gems", canvas, shopManager);
        ShopItem("1 (1)", "Special Box : 30 Gems", canvas, shopManager);
        shopManager.SSDButton = ShopItem("2", "SSD : 90 Gems", canvas, shopManager);
        // ShopItem returns the Buy button, so its parent is item "3", and the Price label sits
        // beside Title at "ShopCanvas/3/Price".
        shopUI.statInitPrice = Label("Price", ShopItem("3", "Status Initializer", canvas, shopManager).transform.parent.gameObject);
        ShopItem("4", "Protect Shield : 100 Gems", canvas, shopManager);
        shopManager.rewardPanel = Node("RewardPanel", canvas);
        Label("Reward", shopManager.rewardPanel, "Watch an ad for 4 Gems");
        Tap("GetRewardedAd", shopManager.rewardPanel, shopManager.GetRewardedAd);
        Tap("AddGem", canvas, shopUI.AddGem);
        Tap("IAPPanelButton", canvas, shopUI.IAPPanelButton);
        Tap("BackToGameButton", canvas, shopUI.BackToGameButton);
        shopUI.IAPPanel = Node("IAPPanel", canvas, false);
        foreach (string pack in new[] { "gem.45", "gem.100", "gem.300" })
        {
            // The product id is also the object name, so "type"-free commands such as "gem.45"
            // press it.
            IAPButton iapButton = Tap(pack, shopUI.IAPPanel, null).AddComponent<IAPButton>();
            iapButton.productId = pack;
            iapButton.GetComponent<Button>().onClick.AddListener(iapButton.PurchaseProduct);
            iapButton.onPurchaseComplete.AddListener(iapManager.OnPurchaseCompleted);
        }
        Tap("ExitIAP", shopUI.IAPPanel, shopUI.ExitIAP);
        shopManager.messagePanel = Panel("MessagePanel", canvas);
        return canvas;
    }

    /// <summary>
    /// The shop tells the item by the name of the buy button's parent.
    /// </summary>
    static GameObject ShopItem(string name, string title, GameObject canvas, ShopManager shopManager)
    {
        GameObject item = Node(name, canvas);
        Label("Title", item, title);
        return Tap("Buy", item, shopManager.PurchaseItem);
    }

    static void BuildRandomBox(RandomBox randomBox)
    {
        randomBox.RandomBoxCanvas = Node("RandomBoxCanvas", null, false);
        Picture("Background", randomBox.RandomBoxCanvas, null);
        randomBox.Chest = Tap("Chest", randomBox.RandomBoxCanvas, randomBox.OpenChest);
        randomBox.ChestItemName = Label("ItemName", randomBox.RandomBoxCanvas);
        // The item name and close button start hidden; the chest itself is the only visible
        // control.
        randomBox.ChestItemName.gameObject.SetActive(false);
        randomBox.CloseButton = Tap("CloseChest", randomBox.RandomBoxCanvas, randomBox.CloseChest);
        randomBox.CloseButton.SetActive(false);
        // These sprites belong to no object; RandomBox swaps them onto the chest itself.
        randomBox.ChestSprite = Art("Chest");
        randomBox.ChestOpenSprite = Art("Chest Open");
        randomBox.SpecialChest = Art("Special Chest");
        randomBox.SpecialChestOpen = Art("Special Chest Open");
    }

    static GameObject BuildCustomize(CustomizeDataManager looks, GameObject laptop)
    {
        GameObject canvas = Node("CustomizeCanvas", null, false);
        Customize customize = canvas.AddComponent<Customize>();
        customize.GameSceneLaptop = laptop;
        customize.gemText = Label("Gems", canvas);
        // The same Sprite objects feed the previews and the skin lists, so index 0 is the base
        // look in both.
        looks.cases = Arts("Base Case", "Case2", "Case3", "Case4", "Case5", "Case6", "Case7");
        looks.monitors = Arts("Base Monitor", "Monitor2", "Monitor3", "Monitor4");
        looks.keyboards = Arts("Keyboard1", "Keyboard2", "Keyboard3", "Keyboard4");
        looks.laptops = Arts("Base Laptop", "Laptop2");
        GameObject preview = Node("Preview", canvas);
        customize.Case = Picture("Case", preview, null);
        customize.Monitor = Picture("Monitor", preview, null);
        customize.Keyboard = Picture("Keyboard", preview, null);
        customize.Laptop = Picture("Laptop", preview, null);
        // The preview starts on each list's first, free sprite.
        customize.Case.sprite = looks.cases[0];
        customize.Monitor.sprite = looks.monitors[0];
        customize.Keyboard.sprite = looks.keyboards[0];
        customize.Laptop.sprite = looks.laptops[0];
        // The name setter renames the item's GameObject to the sprite name, which Skin already
        // used. Price is index times step: e.g. Case3 at index 2 with step 20 costs 40 gems.
        Skins<Case>("Cases", looks.cases, 20, canvas, (item, name, price) => { item.name = name; item.gemPrice = price; return item.SelectCase; });
        Skins<Monitor>("Monitors", looks.monitors, 50, canvas, (item, name, price) => { item.name = name; item.gemPrice = price; return item.SelectMonitor; });
        Skins<Keyboard>("Keyboards", looks.keyboards, 30, canvas, (item, name, price) => { item.name = name; item.gemPrice = price; return item.SelectKeyboard; });
        Skins<LaptopSkin>("Laptops", looks.laptops, 100, canvas, (item, name, price) => { item.name = name; item.gemPrice = price; return item.SelectLaptopSkin; });
        Tap("Apply", canvas, customize.Apply);
        Tap("Exit", canvas, customize.Exit);
        customize.Message = Panel("Message", canvas);
        return canvas;
    }

    /// <summary>
    /// One list of skins, the base one first and free, each next one dearer by the step.
    /// </summary>
    static void Skins<T>(string listName, Sprite[] sprites, int step, GameObject canvas, System.Func<T, string, int, UnityAction> setUp) where T : MonoBehaviour, new()
    {
        GameObject list = Node(listName, canvas);
        for (int i = 0; i < sprites.Length; i++)
        {
            // The listener is added only after Skin returns, since setUp needs the new component
            // to bind its select method.
            T item = Skin<T>(sprites[i], list);
            item.GetComponent<Button>().onClick.AddListener(setUp(item, sprites[i].name, i * step));
        }
    }

    /// <summary>
    /// A customize item: child 0 is its picture, holding the lock panel and the price holder.
    /// </summary>
    static T Skin<T>(Sprite sprite, GameObject list) where T : MonoBehaviour, new()
    {
        // Named after the sprite, so skin paths read like "CustomizeCanvas/Cases/Case2".
        GameObject item = Tap(sprite.name, list, null);
        Image icon = Picture("Icon", item, null);
        icon.sprite = sprite;
        Picture("Lock", icon.gameObject, "Lock");
        // The Gems label starts empty, so Changes shows no price until one is written.
        Label("Gems", Node("Price", icon.gameObject));
        return item.AddComponent<T>();
    }
    #endregion

    #region building blocks
    static void AddSoundManager()
    {
        GameObject gameObject = Node("SoundManager", null);
        // The AudioSource is on the object before SoundManager is added, since AddComponent may
        // send Awake at once when the object is active.
        gameObject.AddComponent<AudioSource>();
        SoundManager sounds = gameObject.AddComponent<SoundManager>();
        // Empty clips that carry only a name.
        sounds.ButtonClick = new AudioClip { name = "ButtonClick" };
        sounds.LevelUP = new AudioClip { name = "LevelUP" };
        sounds.Coins = new AudioClip { name = "Coins" };
        sounds.CokeBGM = new AudioClip { name = "CokeBGM" };
        sounds.MainBGM = new AudioClip { name = "MainBGM" };
    }

    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // Parent is set before SetActive because SetActive compares activeInHierarchy before and
        // after. Under an inactive parent, a child set active stays inactive in the hierarchy, so
        // no activation is sent.
        gameObject.transform.SetParent(parent == null ? null : parent.transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        // Changes skips a Text whose text is empty, so labels built with the default stay unlisted
        // until filled.
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, string spriteName)
    {
        Image image = Node(name, parent).AddComponent<Image>();
        // A null name leaves the sprite null, which Changes skips.
        image.sprite = spriteName == null ? null : Art(spriteName);
        return image;
    }

    static GameObject Tap(string name, GameObject parent, UnityAction onClick)
    {
        // Every button carries an Image with sprite "<name> Button", so Changes lists each active
        // button, e.g. "Main Canvas/ExitButton: ExitButton Button".
        GameObject button = Picture(name, parent, name + " Button").gameObject;
        Button tap = button.AddComponent<Button>();
        if (onClick != null)
        {
            tap.onClick.AddListener(onClick);
        }
        return button;
    }

    static InputField Field(string name, GameObject parent)
    {
        return Node(name, parent).AddComponent<InputField>();
    }

    /// <summary>
    /// A message panel: an Image whose child 0 holds the Text.
    /// </summary>
    static GameObject Panel(string name, GameObject parent)
    {
        // Built active so Label can add its Text as child 0, then hidden.
        GameObject panel = Picture(name, parent, null).gameObject;
        Label("Text", panel);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Blank placeholder art: a name and a size.
    /// </summary>
    static Sprite Art(string name)
    {
        // Each call makes a new Sprite, so two calls with one name give distinct objects. Changes
        // compares only the name, so swapping them shows no change.
        return new Sprite { name = name, rect = new Rect(0f, 0f, 200f, 200f) };
    }

    static Sprite[] Arts(params string[] names)
    {
        // Order is kept: the first name becomes index 0, the free base skin.
        return System.Array.ConvertAll(names, Art);
    }
    #endregion
}
