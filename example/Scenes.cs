// The three scenes, as their scene files would build them: each object that holds one of the game's classes is
// named after that class (but the room builders, named by their floor, and the ward blueprint slots, by their
// blueprint), and its serialized fields are set to the objects of the scene.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by creating named objects in code and filling their serialized fields by
/// reflection; references between components are passed as the values returned by earlier calls.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Twelve floors, indices 0 to 11; a floor's index is both its index in the rooms array and the
    /// floorNumber that staff records carry.
    /// </summary>
    public const int roomCount = 12;

    /// <summary>
    /// Any index other than 0, 1 or 2 throws before the loaded message is printed.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene == 0) VersionCheck();
        else if (scene == 1) Title();
        else if (scene == 2) Hospital();
        else throw new ArgumentException("There is no scene " + scene);
        Console.WriteLine("Scene " + scene + " loaded");
    }

    static void VersionCheck()
    {
        Add<GameSettings>(Go("GameSettings"), "fullScreen", true);
        // ErrorPopupBox starts inactive; each sprite is a new Sprite object that holds only a
        // name.
        Add<VersionControlHandler>(Go("VersionControlHandler"), "versionCheckerText", Text("VersionCheckerText"), "errorPopupBox", Go("ErrorPopupBox", null, false),
            "background", Go("Background"), "versionControlSceneCanvas", Go("VersionControlSceneCanvas"), "standardBG", Asset<Sprite>("StandardBG"), "iphoneXBG", Asset<Sprite>("IphoneXBG"));
    }

    static void Title()
    {
        Add<SystemDistributionController>(Go("SystemDistributionController"), "versionControl", "Version 1.0.0", "versionControlText", Text("VersionControlText"),
            "mainTitleCanvas", Go("MainTitleCanvas"), "background", Go("Background"), "standardBG", Asset<Sprite>("StandardBG"), "iphoneXBG", Asset<Sprite>("IphoneXBG"));
    }

    static void Hospital()
    {
        // The save holders are made first because later Add calls receive them as field values.
        SaveLoadData save = Add<SaveLoadData>(Go("SaveLoadData"));
        StaffSaveLoadData staffSave = Add<StaffSaveLoadData>(Go("StaffSaveLoadData"));
        WardSaveLoadData wardSave = Add<WardSaveLoadData>(Go("WardSaveLoadData"));
        SOCacheLoader cache = Add<SOCacheLoader>(Go("SOCacheLoader"));
        Add<HackerPreventionManager>(Go("HackerPreventionManager"), "saveLoadData", save);
        Add<ScreenResolutionHandler>(Go("ScreenResolutionHandler"));
        // Spawn timings come as min/max pairs; each shop booster halves the patient or consumer
        // pair, so 10 to 20 becomes 5 to 10.
        Variables variables = Add<Variables>(Go("Variables"), "saveLoadData", save, "wardSaveLoadData", wardSave, "maxNumberOfPatientInFloor", 4, "chanceToSpawnVIP", 10,
            "patientEnterHospitalTimeMin", 10f, "patientEnterHospitalTimeMax", 20f, "consumerEnterHospitalTimeMin", 16f, "consumerEnterHospitalTimeMax", 30f,
            "assignPatientTimeMin", 2f, "assignPatientTimeMax", 5f, "toExitHospitalCounter", 30f, "gemOnEscalator", 1);

        GameObject soundObject = Go("SoundManager");
        // The AudioSource is added to the SoundManager's own object and passed in as
        // sfxAudioSource.
        SoundManager sound = Add<SoundManager>(soundObject, "sfxAudioSource", soundObject.AddComponent<AudioSource>(), "selectMenuSFX", Asset<AudioClip>("SelectMenuSFX"),
            "cancelMenuSFX", Asset<AudioClip>("CancelMenuSFX"), "buildRoomCompleteSFX", Asset<AudioClip>("BuildRoomCompleteSFX"));
        GameObject popups = Go("PopupCanvasManager");
        // Each popup is an inactive object carrying TextMeshProUGUI, because PopupCanvasManager
        // looks that component up on the popup object itself before setting its text.
        PopupCanvasManager popup = Add<PopupCanvasManager>(popups, "popupError", Text("PopupError", popups, false).gameObject,
            "popupErrorBoxCanvas", Text("PopupErrorBoxCanvas", popups, false).gameObject);
        GameObject currencyObject = Go("CurrencyManager");
        CurrencyManager currency = Add<CurrencyManager>(currencyObject, "saveLoadData", save, "moneyText", currencyObject.AddComponent<TextMeshProUGUI>());
        GameObject topMenuObject = Go("TopMenuControlHandler");
        TopMenuControlHandler topMenu = Add<TopMenuControlHandler>(topMenuObject, "staffSaveLoadData", staffSave, "receptionWarningButton", Go("ReceptionWarningButton", topMenuObject, false));
        // MailIcons starts inactive and is shared: it is the mail handler's mailButton and the
        // ward menu's mailIcons.
        GameObject mailIcons = Go("MailIcons", null, false);
        MailControlHandler mail = Add<MailControlHandler>(Go("MailControlHandler"), "soCacheLoader", cache, "mailButton", mailIcons);

        // One room a floor, a floor's height apart: furniture, staff icon, staff spawner, sign, and the builder with its stars.
        GameObject floors = Go("FloorDataHandler");
        GameObject[] rooms = new GameObject[roomCount];
        for (int i = 0; i < roomCount; i++)
        {
            GameObject room = rooms[i] = Go("Room" + i, floors);
            // Floor i sits at y = i × _newFloorYOffset, the same step that FloorLiftHandler adds
            // to the lift's start height, so the lift lines up with floor i.
            room.transform.localPosition = new Vector3(ConstVariable._newFloorXCoord, i * ConstVariable._newFloorYOffset, 0);
            // The room needs a SpriteRenderer because FloorDataHandler tints it.
            room.AddComponent<SpriteRenderer>();
            // Furniture is created first so that it becomes child 0, which FloorDataHandler tints
            // as the furniture through its SpriteRenderer.
            Go("Furniture" + i, room).AddComponent<SpriteRenderer>();
            GameObject staffIcon = Go("StaffIcon" + i, room);
            Add<StaffSpawnerHandler>(Go("StaffSpawnerHandler" + i, room), "saveLoadData", save, "staffSaveLoadData", staffSave);
            Go("Sign" + i, room);
            GameObject building = Go("Building" + i, room);
            // The building observer is named only by the floor number, for example "3" under
            // Building3.
            Add<RoomBuildingAnimObserver>(Go(i.ToString(), building));
            Go("Stars" + i, building);
            // RoomDataHandler goes on the room itself, with floorNumber i, after the room's
            // children exist.
            Add<RoomDataHandler>(room, "floorNumber", i, "staffIcon", staffIcon, "staffSaveLoadData", staffSave);
        }
        // The order of the rooms array equals the floor number, which FloorDataHandler and
        // TutorialControlHandler index with currentFloorSelected.
        FloorDataHandler floorData = Add<FloorDataHandler>(floors, "rooms", rooms, "staffSaveLoadData", staffSave, "soundManager", sound);
        GameObject tutorial = Go("TutorialControlHandler");
        // The finger starts inactive until the tutorial shows it.
        Add<TutorialControlHandler>(tutorial, "floorDataHandler", floorData, "fingerTap", Go("Finger", tutorial, false));

        MiniHospitalStatsControlHandler stats = Add<MiniHospitalStatsControlHandler>(Go("MiniHospitalStatsControlHandler"), "saveLoadData", save, "soCacheLoader", cache);
        StaffDataHandler staffData = Add<StaffDataHandler>(Go("StaffDataHandler"), "staffSaveLoadData", staffSave);
        GameObject focus = Go("FocusNotificationCanvas", null, false);
        // The focus canvas starts inactive, so its children are inactive in the hierarchy even
        // though each is created active.
        foreach (string part in new[] { "FocusBackground", "FocusTitle", "FocusIcon", "FocusCloseButton" }) Go(part, focus);
        Text("FocusNotificationText", focus);
        Add<TimeManager>(Go("TimeManager"), "saveLoadData", save, "staffSaveLoadData", staffSave, "focusNotificationCanvas", focus, "miniHospitalStatsControlHandler", stats,
            "floorDataHandler", floorData, "staffDataHandler", staffData, "topMenuControlHandler", topMenu, "currencyManager", currency, "popupCanvasManager", popup, "soundManager", sound);

        // The ward menu: a slot a ward blueprint (its amount in child 2), then the selected button.
        WardBuilderHandler wardBuilder = Add<WardBuilderHandler>(Go("WardBuilderHandler"), "wardSaveLoadData", wardSave, "variables", variables);
        GameObject wardMenu = Go("BuildWardRoomMenuControlHandler", null, false);
        GameObject slots = Go("BlueprintPanelSlots", wardMenu);
        foreach (string ward in new[] { "Male Ward", "Female Ward" })
        {
            GameObject slot = Go(ward, slots);
            // Icon, Name and Amount are created in that order, so they become children 0, 1 and 2
            // of each slot.
            Go(ward + " Icon", slot);
            Go(ward + " Name", slot);
            Text(ward + " Amount", slot);
        }
        // Made after both slots, the selected button is child 2 of BlueprintPanelSlots, and it
        // starts inactive.
        GameObject selectedButton = Go("BlueprintSelectedButton", slots, false);
        // The menu object holds its handler and is also passed as buildWardCanvas; the droplet
        // Image is a child of the selected button.
        Add<BuildWardRoomMenuControlHandler>(wardMenu, "saveLoadData", save, "buildWardCanvas", wardMenu, "bottomMenuCanvas", Go("BottomMenuCanvas"),
            "blueprintSelectedButton", selectedButton, "wardBuilderHandler", wardBuilder, "blueprintPanelSlots", slots, "popupCanvasManager", popup,
            "blueprintTicketCanvas", Go("BlueprintTicketCanvas", null, false), "mailControlHandler", mail, "mailIcons", mailIcons, "questIcons", Go("QuestIcons"),
            "blueprintTicketIcon", Go("BlueprintTicketIcon"), "dropletIcon", Go("DropletIcon", selectedButton).AddComponent<Image>(),
            "bronzeDroplet", Asset<Sprite>("BronzeDroplet"), "silverDroplet", Asset<Sprite>("SilverDroplet"), "goldDroplet", Asset<Sprite>("GoldDroplet"));

        ShopMenuControlHandler shop = Add<ShopMenuControlHandler>(Go("ShopMenuControlHandler"), "saveLoadData", save, "staffSaveLoadData", staffSave, "variables", variables);
        Add<IAPManager>(Go("IAPManager"), "shopMenuControlHandler", shop, "iapLoadingBG", Go("IAPLoadingBG", null, false), "popupCanvasManager", popup);

        GameObject lift = Go("Lift");
        // The position is set before FloorLiftHandler is built, so liftInitialPosition receives
        // the Vector3 value (-1.5, 0, 0); later lift moves are measured from it.
        lift.transform.position = new Vector3(-1.5f, 0, 0);
        lift.AddComponent<SpriteRenderer>();
        // The lift and stretcher Animators start disabled; FloorLiftHandler and
        // MasterLiftPatientSpawnerHandler enable them before setting a trigger.
        lift.AddComponent<Animator>().enabled = false;
        FloorLiftHandler liftHandler = Add<FloorLiftHandler>(Go("FloorLiftHandler"), "lift", lift, "liftMenu", Go("LiftMenu"), "liftInitialPosition", lift.transform.position);
        GameObject stretcher = Go("ParamedicStretcher");
        stretcher.AddComponent<SpriteRenderer>();
        Animator stretcherAnimator = stretcher.AddComponent<Animator>();
        stretcherAnimator.enabled = false;
        MasterLiftPatientSpawnerHandler patientSpawner = Add<MasterLiftPatientSpawnerHandler>(Go("MasterLiftPatientSpawnerHandler"), "soCacheLoader", cache, "paramedicStretcher", stretcher);
        GameObject floorBox = Go("FloorBox");
        floorBox.AddComponent<SpriteRenderer>();
        GameObject observer = Go("AnimationObserver");
        // LiftReSkinAnimation sits beside AnimationObserver on the same object.
        observer.AddComponent<LiftReSkinAnimation>();
        Add<AnimationObserver>(observer, "masterLiftPatientSpawnerHandler", patientSpawner, "floorLiftHandler", liftHandler, "lift", lift,
            "liftDoorCloseSprite", Asset<Sprite>("LiftDoorClose"), "liftDoorOpenSprite", Asset<Sprite>("LiftDoorOpen"), "paramedicStretcherAnimator", stretcherAnimator,
            "floorBox", floorBox, "floorText", Text("FloorText", floorBox));

        GameObject background = Go("GameBG");
        background.AddComponent<SpriteRenderer>();
        Add<BackgroundSceneHandler>(Go("BackgroundSceneHandler"), "gameBG", background, "dayBGSprite", Asset<Sprite>("DayBG"), "nightBGSprite", Asset<Sprite>("NightBG"));
        GameObject whiteFilter = Go("LoadFilterWhite");
        // The white filter starts fully transparent, with alpha 0.
        whiteFilter.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        Add<LoadFilterAnimation>(Go("LoadFilterAnimation"), "loadFilterBlack", Go("LoadFilterBlack").AddComponent<Image>(), "loadFilterWhite", whiteFilter);

        GameObject tapEffect = Go("TouchScreenClickController");
        tapEffect.AddComponent<Animator>();
        Add<TouchScreenClickController>(tapEffect, "myCanvas", Go("Canvas").AddComponent<Canvas>());
        GameObject hire = Go("HireStaffAnimationController");
        HireStaffAnimationController hireAnimation = Add<HireStaffAnimationController>(hire, "hireStaffAnimation", Go("HireStaffAnimation", hire));
        // It starts inactive.
        Add<TapToDisableGamobject>(Go("TapToDisableGamobject", null, false), "staffAnimationController", hireAnimation, "soundManager", sound);
    }

    /// <summary>
    /// SetActive is applied after parenting; a child of an inactive parent stays inactive in the
    /// hierarchy even when it is active itself.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static TextMeshProUGUI Text(string name, GameObject parent = null, bool active = true)
    {
        return Go(name, parent, active).AddComponent<TextMeshProUGUI>();
    }

    static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        // Creates a new engine object of type T that carries only the given name, which Show
        // prints for asset fields.
        return new T { name = name };
    }

    // Adds the component and sets its serialized fields, given as name, value pairs.
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Fields are looked up on T itself by exact name, public or not; an unknown name
            // returns null and the call throws, an odd count reads past the array, and a value of
            // the wrong type makes SetValue throw.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
