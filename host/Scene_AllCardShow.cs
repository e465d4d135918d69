// The scene table: AllCardShow (SCENES.md), the card book and the run history.
// Its toggles are wired in the scene to UIcontrol's callbacks; here `call` stands for them.
// The scene's music is UIcontrol.bgm (no musicControl: its Start plays bgm itself).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void AllCardShow()
    {
        Toggle toggle(string name, Transform parent, bool on)
        {
            Toggle x = obj(name, parent, typeof(Toggle)).GetComponent<Toggle>();
            x.isOn = on;
            return x;
        }
        Text text(string name, Transform parent) { return obj(name, parent, typeof(Text)).GetComponent<Text>(); }

        UIcontrol u = add<UIcontrol>();
        Transform t = u.transform;

        // bottom bar: card / equip / history; the profession group (p1..p3)
        u.cardToggle = toggle("cardToggle", t, false);
        u.professionToggleGroup = obj("professionToggleGroup", t);
        u.p1Toggle = toggle("p1Toggle", u.professionToggleGroup.transform, true);

        // cards: quality toggles, the upgrade toggle, the list
        u.cardUI = obj("cardUI", t);
        u.allQualityToggle = toggle("allQualityToggle", u.cardUI.transform, true);
        u.isUpToggle = toggle("isUpToggle", u.cardUI.transform, false);
        u.cardContent = obj("cardContent", obj("cardView", u.cardUI.transform).transform).transform;

        // equipment: gold / suit toggle, one list each
        u.equipUI = obj("equipUI", t);
        u.goldEquipToggle = toggle("goldEquipToggle", u.equipUI.transform, true);
        u.equipContent = obj("equipContent", obj("equipView", u.equipUI.transform).transform).transform;
        GameObject suitView = obj("suitView", u.equipUI.transform);
        u.suitContent = obj("suitContent", suitView.transform).transform;
        suitView.SetActive(false);
        u.equipUI.SetActive(false);

        // history: the list of runs, and one run's stats, deck and equipment
        u.hListUI = obj("hListUI", t);
        u.storeContent = obj("storeContent", u.hListUI.transform).transform;
        u.hListUI.SetActive(false);
        u.historyUI = obj("historyUI", t);
        Transform h = u.historyUI.transform;
        u.characterToggle = toggle("characterToggle", h, true);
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
        tips.upToggle = toggle("upToggle", p, false);
        tips.cardTipsPanel.SetActive(false);
    }
}
