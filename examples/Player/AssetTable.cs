// The asset table: what Unity would load from the game's scenes and prefabs. Only root objects and
// their components are named here (and an inspector value where the code needs one and sets none);
// the engine stand-in fills every other inspector field with a blank placeholder.
using System;
using System.Linq;
using UnityEngine;

public static partial class AssetTable
{
    /// <summary>
    /// Screens spawned as root objects named after their types when UIMainScene is built.
    /// MainSceneWiring finds them with FindObjectOfType, so each screen it wires must appear here.
    /// A type listed twice would leave the wiring on whichever instance is found first.
    /// </summary>
    static readonly Type[] mainSceneScreens =
    {
        typeof(UILoginThirdSdk), typeof(UILoginFirst), typeof(UILoginRegister), typeof(UILoginSelectAccount),
        typeof(UIBackground), typeof(UILogo), typeof(UIRoom), typeof(UIGameMenu), typeof(UINotificationBar),
        typeof(UIMenuList), typeof(UISetting), typeof(UIHelp), typeof(UIIap), typeof(UISupport), typeof(UIReward),
        typeof(UIGift), typeof(UIHuafei), typeof(UIHuafeiHelp), typeof(UINetPingTip), typeof(UIHuodong),
        typeof(UILoginReward), typeof(UIVipWindow), typeof(UILeadboard), typeof(UIPlayerInfo), typeof(UIEmail),
    };

    /// <summary>
    /// Fill only registers builders: each scene name maps to a delegate in PlayerLoop.Scenes and
    /// each resource path to one in PlayerLoop.Prefabs. Nothing is spawned until those delegates
    /// run. Entries are assigned by key, so calling Fill again replaces them instead of adding
    /// more.
    /// </summary>
    public static void Fill()
    {
        PlayerLoop.Scenes["FirstScene"] = () =>
        {
            PlayerLoop.Spawn("FirstScene", typeof(FirstScene));
            PlayerLoop.Spawn<Fish_LocalNotification>("Fish_LocalNotification", n =>
            {
                Set(n, "Localization_Text", Resources.Load("Localization"));
                Set(n, "badwordText", Resources.Load("BadWords"));
            });
            PlayerLoop.Spawn("UmengManager", typeof(UmengManager));
            PlayerLoop.Spawn("GameRoot", typeof(DontDestroyOnLoad), typeof(QuiteApplication), typeof(UnityExceptionCatch), typeof(DebugInfo));
        };
        PlayerLoop.Scenes["GameInitStart"] = () =>
        {
            Camera();
            PlayerLoop.Spawn("GameStart", typeof(GameStart));
        };
        PlayerLoop.Scenes["UIMainScene"] = () =>
        {
            Camera();
            PlayerLoop.Spawn("UI Root", typeof(Camera), typeof(UICamera));
            // The screens must be spawned before MainSceneWiring runs, because the wiring looks
            // each one up among live objects. With the two lines swapped, the wiring would get
            // null owners.
            foreach (Type screen in mainSceneScreens) PlayerLoop.Spawn(screen.Name, screen);
            MainSceneWiring();
            PlayerLoop.Spawn("UIButtonEventHandle", typeof(UIButtonEventHandle));
        };

        PlayerLoop.Scenes["GameScene"] = GameScene;

        Prefab("Prefabs/Audios/AudioController", typeof(AudioController));
        Prefab("UI-Prefab/UILoadingWidget", typeof(UILoadingWidget));
        Prefab("UI-Prefab/UISceneLoadingWidget", typeof(UISceneLoadingWidget));
        Prefab("UI-Prefab/UI Root-DialogWithTwoBtn", typeof(UIDialogWithTwoBtn));
        Prefab("UI-Prefab/UI Root-SmallDialog", typeof(UISmallDialog));
        Prefab("UI-Prefab/UI Root-PopupDialog", typeof(UIPopupDialog));
        Prefab("UI-Prefab/UI Root-DisconnectedDialog", typeof(UIDisconnectedDialog));
        Prefab("UI-Prefab/UI Root-Announcement", typeof(UIAnnouncement));
        Prefab("UI-Prefab/UI Root-QuitDialog", typeof(UIQuitDialog));
        // The parts callback gets the prefab root and adds a rewardObj child with a TweenScale.
        // Child also stores that child in the dialog's rewardObj field when the dialog has one.
        Prefab("UI-Prefab/UI Root-RewardTip", root => Child(root.GetComponent<UIRewardDialog>(), "rewardObj", typeof(TweenScale)), typeof(UIRewardDialog));
        Prefab("UI-Prefab/UI Root-News", typeof(UINews));
        Prefab("UI-Prefab/UI Root-WebViewDialog", typeof(UIWebViewNotice));
        Prefab("UI-Prefab/UI Root-MoreGame", typeof(UIWebViewMoreGame));
        Prefab("UI-Prefab/UnFreezeCoin", typeof(UIUnFreezeCoin));
        // Registers VIPPao1 through VIPPao5, since i runs from 1 to 5 inclusive. Prefab names each
        // root after the last path segment, e.g. "VIPPao3".
        for (int i = 1; i <= 5; i++) Prefab("UI-Prefab/VIP/VIPPao" + i, typeof(UILabel));
    }

    /// <summary>The lists' item templates, and the parts whose objects the code expects to hold more than one component.</summary>
    static void MainSceneWiring()
    {
        UIRoom room = UnityEngine.Object.FindObjectOfType<UIRoom>();
        // Storage returns the UIItemStorageDerive, which is also what Child puts in room.storage.
        // The UICenterOnChildDerive on that same object has to be fetched with GetComponent and
        // set separately.
        Set(room, "centerOnChild", Storage(room, "storage", typeof(UIRoomItem), typeof(UICenterOnChildDerive)).GetComponent<UICenterOnChildDerive>());
        Child(room, "nickNameInput", typeof(UIInputDerive), typeof(BoxCollider));
        Storage(Screen<UIReward>(), "itemStorage", typeof(RewardItem));
        Child(Screen<UIReward>(), "rewardTipObj", typeof(Animation));
        InScrollView(Storage(Screen<UIIap>(), "itemStorage", typeof(UIIapItem)));
        UIItemStorageDerive board = Storage(Screen<UILeadboard>(), "itemStorage", typeof(LeadboardItem));
        board.maxColumns = 1;
        board.maxRows = 20;
        Storage(Screen<UILoginReward>(), "m_itemStorage", typeof(LoginRewardItem));
        // The VIP list's storage object also holds DragToScale. The parts callback gives the item
        // template four UILabel children, Premiums1 to Premiums4.
        Storage(Screen<UIVipWindow>(), "storage", typeof(UIVIPEachItem), item =>
        {
            foreach (string premium in new[] { "Premiums1", "Premiums2", "Premiums3", "Premiums4" })
                Child(item.GetComponent<UIVIPEachItem>(), premium, typeof(UILabel));
        }, typeof(DragToScale));
        Storage(Screen<UIEmail>(), "emailItemStorage", typeof(EmailItem));
        Storage(Screen<UIHelp>(), "fishItemStorage", typeof(UIHelpItemScript)).maxRows = 10;
        Storage(Screen<UIHelp>(), "orderItemStorage", typeof(UIIapOrderItem));
        UIHuafei huafei = Screen<UIHuafei>();
        Storage(huafei, "exchangeLogStorage", typeof(UIHuafeiExchgItem));
        GameObject main = Child(huafei, "mainObj", typeof(Transform)).gameObject;
        // Makes one UIHuafeiItem per entry of huafeiExchangeDic, so GameConfigure must be loaded
        // first. With 3 entries this makes UIHuafeiItem0 to UIHuafeiItem2 with index 0, 1 and 2;
        // with none it makes no items. Their owner is mainObj's Transform, so no UIHuafei field
        // receives them.
        for (int i = 0; i < GameConfigure.Instance.huafeiExchangeDic.Count; i++)
            Set(Child(main.transform, "UIHuafeiItem" + i, typeof(UIHuafeiItem)), "index", i);
        Child(Child(huafei, "inputObj", typeof(Transform)), "UIHuafeiSubmit", typeof(UIHuafeiSubmit));
        Storage(Screen<UIHuafeiHelp>(), "storage", typeof(UIRoomItem));
        Storage(Child(Screen<UIPlayerInfo>(), "changeIcon", typeof(UIChangeIcon)), "itemStorage", typeof(UIIconItem));
        UISetting setting = Screen<UISetting>();
        ((UISlider)Child(setting, "soundSlider", typeof(UISlider))).onChange = setting.OnSoundSliderChange;
        ((UISlider)Child(setting, "musicSlider", typeof(UISlider))).onChange = setting.OnMusicSliderChange;
        // oldInput sits under oldPanel, whose owner is a Transform, so Child cannot fill
        // UIFreezeCoin.oldInput. The Set below finds it with GetComponentInChildren instead, and
        // it must run after the input exists.
        Component freeze = Child(Screen<UIPlayerInfo>(), "freezeCoin", typeof(UIFreezeCoin));
        Child(Child(freeze, "oldPanel", typeof(Transform)), "oldInput", typeof(UIInput));
        Set(freeze, "oldInput", freeze.GetComponentInChildren<UIInput>());
    }

    /// <summary>Puts a list inside a scroll view (for code that finds the view among the list's parents).</summary>
    static void InScrollView(Component list)
    {
        // The view first becomes a sibling of the list by taking the list's parent. Only then is
        // the list moved under the view, so the original parent is still known. Passing false
        // keeps each local transform as it was rather than preserving world positions.
        GameObject view = PlayerLoop.Spawn("ScrollView", typeof(UIScrollView));
        view.transform.SetParent(list.transform.parent, false);
        list.transform.SetParent(view.transform, false);
    }

    static T Screen<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>A child object with its components, set in the owner's inspector field of that name if it has one.</summary>
    static Component Child(Component owner, string field, params Type[] components)
    {
        // components[0] decides both what is stored and what is returned, so at least one type is
        // required. For example, Child(room, "nickNameInput", UIInputDerive, BoxCollider) puts a
        // nickNameInput object under the room and returns its UIInputDerive.
        GameObject go = PlayerLoop.Spawn(field, components);
        go.transform.SetParent(owner.transform, false);
        // The field is looked up by the child's name, and a missing field is skipped. This lookup
        // does not return private fields declared only on a base class.
        System.Reflection.FieldInfo f = owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
        if (f != null) f.SetValue(owner, f.FieldType == typeof(GameObject) ? (object)go : go.GetComponent(components[0]));
        return go.GetComponent(components[0]);
    }

    /// <summary>A list (UIItemStorageDerive) whose template is an item asset with the given component; its screen builds it.</summary>
    static UIItemStorageDerive Storage(Component owner, string field, Type item, params Type[] more)
    {
        return Storage(owner, field, item, null, more);
    }

    static UIItemStorageDerive Storage(Component owner, string field, Type item, Action<GameObject> parts, params Type[] more)
    {
        // UIItemStorageDerive goes first, so it is what Child stores and returns. The extra types
        // follow it on the same object.
        UIItemStorageDerive storage = (UIItemStorageDerive)Child(owner, field, new[] { typeof(UIItemStorageDerive) }.Concat(more).ToArray());
        storage.template = PlayerLoop.Asset(item.Name, parts, item);
        Set(storage, "bAutoRun", false);
        return storage;
    }

    static void Camera()
    {
        PlayerLoop.Spawn("Main Camera", typeof(Camera)).tag = "MainCamera";
    }

    static void Prefab(string path, params Type[] components) { Prefab(path, null, components); }

    /// <summary>A prefab whose parts the setup adds (those the code expects to hold a given component).</summary>
    static void Prefab(string path, Action<GameObject> parts, params Type[] components)
    {
        // The root name is the last path segment: "UI-Prefab/UI Root-News" gives "UI Root-News". A
        // path with no '/' makes LastIndexOf return -1, so the whole path is used.
        string name = path.Substring(path.LastIndexOf('/') + 1);
        PlayerLoop.Prefabs[path] = () =>
        {
            GameObject root = PlayerLoop.Spawn(name, components);
            if (parts != null) parts(root);
        };
    }

    /// <summary>An inspector value on a private [SerializeField] field.</summary>
    static void Set(object component, string field, object value)
    {
        // A field name that does not exist makes GetField return null, and this line then throws.
        // A value that cannot be assigned to the field's type makes SetValue throw.
        component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
            .SetValue(component, value);
    }
}
