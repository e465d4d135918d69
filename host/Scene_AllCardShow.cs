// The scene table: AllCardShow, the card book and the run history.
// Its toggles are wired to UIcontrol's callbacks: a tab of a group starts its method when it turns on, a
// toggle that reads its own value (upgrade, gold/suit) gets every change. All start off, so UIcontrol.Start's
// cardToggle.isOn = true opens the book on profession 1's cards of every quality.
// The scene's music is UIcontrol.bgm (no musicControl: its Start plays bgm itself).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void AllCardShow()
    {
        Text text(string name, Transform parent) { return obj(name, parent, typeof(Text)).GetComponent<Text>(); }

        UIcontrol u = add<UIcontrol>();
        Transform t = u.transform;

        // bottom bar: card / equip / history; the profession group (p1..p3)
        ToggleGroup bottomBar = obj("bottomBar", t, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        // Kept in a field because UIcontrol.Start turns this tab on first.
        u.cardToggle = tab("cardToggle", bottomBar, () => u.switchBottomToggle("card"));
        tab("equipToggle", bottomBar, () => u.switchBottomToggle("equip"));
        tab("historyToggle", bottomBar, () => u.switchBottomToggle("history"));
        // The field holds the GameObject. The group component is fetched from it next.
        u.professionToggleGroup = obj("professionToggleGroup", t, typeof(ToggleGroup));
        ToggleGroup professions = u.professionToggleGroup.GetComponent<ToggleGroup>();
        u.p1Toggle = tab("p1Toggle", professions, () => u.switchProfessionToggle(1));
        tab("p2Toggle", professions, () => u.switchProfessionToggle(2));
        tab("p3Toggle", professions, () => u.switchProfessionToggle(3));

        // cards: quality toggles, the upgrade toggle, the list
        u.cardUI = obj("cardUI", t);
        ToggleGroup qualities = obj("qualityToggleGroup", u.cardUI.transform, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        u.allQualityToggle = tab("allQualityToggle", qualities, () => u.switchCardQualityToggle(0));
        for (int q = 1; q <= 3; q++)
        {
            // Each lambda needs its own copy. The shared loop variable is 4 after the loop, so
            // every tab would call switchCardQualityToggle(4).
            int quality = q;
            tab("quality" + q + "Toggle", qualities, () => u.switchCardQualityToggle(quality));
        }
        // A plain toggle, not a tab: showCard runs when it turns off too.
        u.isUpToggle = toggle("isUpToggle", u.cardUI.transform, on => u.showCard());
        u.cardContent = obj("cardContent", obj("cardView", u.cardUI.transform).transform).transform;

        // equipment: gold / suit toggle, one list each
        u.equipUI = obj("equipUI", t);
        ToggleGroup goldSuit = obj("goldSuitToggleGroup", u.equipUI.transform, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        // Wired with toggle rather than tab, so the callback also gets the false that comes when
        // suit turns on.
        u.goldEquipToggle = toggle("goldEquipToggle", goldSuit.transform, u.switchEquipQualityToggle);
        // toggle() sets no group, so the group is set here.
        u.goldEquipToggle.group = goldSuit;
        tab("suitEquipToggle", goldSuit, () => { }); // turning it on turns gold off, whose callback shows the suits
        u.equipContent = obj("equipContent", obj("equipView", u.equipUI.transform).transform).transform;
        GameObject suitView = obj("suitView", u.equipUI.transform);
        u.suitContent = obj("suitContent", suitView.transform).transform;
        // The suit list starts hidden, and equipment starts hidden behind the card tab.
        suitView.SetActive(false);
        u.equipUI.SetActive(false);

        // history: the list of runs, and one run's stats, deck and equipment
        u.hListUI = obj("hListUI", t);
        u.storeContent = obj("storeContent", u.hListUI.transform).transform;
        // History starts hidden. Inside it the character panel stays active and the deck and
        // equipment panels are hidden.
        u.hListUI.SetActive(false);
        u.historyUI = obj("historyUI", t);
        Transform h = u.historyUI.transform;
        ToggleGroup tabs = obj("historyToggleGroup", h, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        u.characterToggle = tab("characterToggle", tabs, () => u.showHistory(1));
        tab("deckToggle", tabs, () => u.showHistory(2));
        tab("equipmentToggle", tabs, () => u.showHistory(3));
        u.characterPanel = obj("characterPanel", h);
        Transform c = u.characterPanel.transform;
        u.hp = text("hp", c); u.mp = text("mp", c); u.atk = text("atk", c); u.def = text("def", c);
        u.dodge = text("dodge", c); u.crit = text("crit", c); u.thorny = text("thorny", c);
        u.cardHP = text("cardHP", c); u.turnHP = text("turnHP", c); u.turnMP = text("turnMP", c);
        u.drawCardNum = text("drawCardNum", c); u.resist = text("resist", c);
        u.deckPanel = obj("deckPanel", h);
        u.cardContent2 = obj("cardContent2", u.deckPanel.transform).transform;
        u.deckPanel.SetActive(false);
        u.equipmentPanel = obj("equipmentPanel", h);
        u.equipContent2 = obj("equipContent2", u.equipmentPanel.transform).transform;
        u.equipmentPanel.SetActive(false);
        u.historyUI.SetActive(false);

        // prefabs (a UIcard's button calls UIcard.showTips)
        u.cardPrefab = prefab("UIcard", typeof(UIcard));
        u.equipPrefab = prefab("goldEquipmentInShow", typeof(goldEquipmentInShow));
        u.suitPrefab = prefab("greenEquipmentInShow", typeof(greenEquipmentInShow));
        u.storePrefab = prefab("storeInShow", typeof(storeInShow));

        // card tips: the panel holds the card, the description with its tip, and the upgrade toggle
        cardTipsUI tips = add<cardTipsUI>();
        tips.cardTipsPanel = obj("cardTipsPanel", tips.transform);
        Transform p = tips.cardTipsPanel.transform;
        tips.card = obj("card", p, typeof(UIcard)).GetComponent<UIcard>();
        tips.description = obj("description", p);
        tips.tip = text("tip", tips.description.transform);
        tips.upToggle = toggle("upToggle", p, on => tips.showUpCard());
        // Hidden until a card's tips open it.
        tips.cardTipsPanel.SetActive(false);
    }
}
