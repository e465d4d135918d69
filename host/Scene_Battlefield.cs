// The scene table: Battlefield. monsterInBattle, petControl, handField and the hero icon
// are direct children of the Canvas; icons read transform.parent.parent.parent, so each icon sits in
// a list under its owner. The panels start inactive, their Texts inside them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the battle scene under the Canvas. Scenes.build then fills every object under it,
    /// inactive ones included, so any field not set here gets a plain child object.
    /// </summary>
    static void Battlefield()
    {
        // fill skips these six fields, so they stay null until the battle code sets them.
        // UnionWith ignores entries already present, so loading the scene again adds nothing.
        unfilled.UnionWith(new[] { "monsterInBattle.currentMonster", "monsterInBattle.targetMonster", "petControl.currentPet",
            "passiveControl.atker", "passiveControl.defer", "passiveControl.deadObj" });
        // The tag is set on the prefab itself after prefab() has filled it, so every owner that
        // receives this icon prefab below gets the tagged one.
        GameObject buffIcon = prefab("buffIcon", typeof(buffIconUI));
        buffIcon.tag = "buffIcon";
        GameObject passiveIcon = prefab("passiveIcon", typeof(passiveIconUI));
        passiveIcon.tag = "passiveIcon";
        GameObject skillIcon = prefab("skillIcon", typeof(skillIconUI));
        GameObject infoLine = prefab("infoLine", typeof(buffpassiveInfoPrefabUI));
        GameObject showCard = prefab("showCard", typeof(cardInBattleUI));

        // prefabs whose own fields point at other prefabs (or at themselves) are set before fill
        Engine.buildingAssets = true;
        // Built by hand rather than with prefab() because fill only replaces null fields. myUIcard
        // must point at the card's own cardInBattleUI before fill runs, or it would get a separate
        // child carrying a new one.
        GameObject card = new GameObject("card");
        card.AddComponent<cardInBattleUI>();
        card.AddComponent<cardDrag>().myUIcard = card.GetComponent<cardInBattleUI>();
        fill(card);
        GameObject monster = new GameObject("monster") { tag = "monster" };
        monsterIconUI m = monster.AddComponent<monsterIconUI>();
        monster.AddComponent<passiveMControl>();
        monster.AddComponent<buffMControl>();
        // The three icon prefabs are assigned before fill for the same reason, so fill gives the
        // monster only the fields still null.
        m.buffPrefab = buffIcon;
        m.passivePrefab = passiveIcon;
        m.skillPrefab = skillIcon;
        fill(monster);
        GameObject pet = new GameObject("pet") { tag = "pet" };
        petIconUI p = pet.AddComponent<petIconUI>();
        pet.AddComponent<passivePControl>();
        pet.AddComponent<buffPControl>();
        p.buffPrefab = buffIcon;
        p.passivePrefab = passiveIcon;
        p.skillPrefab = skillIcon;
        fill(pet);
        // Reset here so the objects added next belong to the scene, as prefab() resets it in its
        // finally block.
        Engine.buildingAssets = false;

        // petControl first: its Start makes the pet templates before the battle begins
        petControl pc = add<petControl>();
        pc.petPrefab = pet;
        // A null parent puts the info panel straight under the Canvas, beside petControl rather
        // than inside it. It is reached through petInfoPanel and hidden at the end.
        petInfoUI pi = obj("petInfoPanel", null, typeof(petInfoUI)).GetComponent<petInfoUI>();
        pi.skillPrefab = infoLine;
        pi.passivePrefab = passiveIcon;
        pi.buffPrefab = buffIcon;
        pc.petInfoPanel = pi.gameObject;

        monsterInBattle mb = add<monsterInBattle>();
        mb.monsterPrefab = monster;
        monsterInfoUI mi = obj("monsterInfoPanel", null, typeof(monsterInfoUI)).GetComponent<monsterInfoUI>();
        mi.skillPrefab = infoLine;
        mi.passivePrefab = passiveIcon;
        mi.buffPrefab = buffIcon;
        mb.monsterInfoPanel = mi.gameObject;
        add<monsterStage>();
        add<petStage>();

        // heroIcon points at its own object, so fill leaves it alone instead of making a child.
        // passiveControl and buffControl sit on that same object, 600 units left of the Canvas
        // origin.
        GameObject heroIcon = obj("heroIcon", null, typeof(heroIconUI), typeof(passiveControl), typeof(buffControl));
        heroIcon.tag = "hero";
        heroIcon.transform.localPosition = new Vector3(-600, 0, 0);
        heroIconUI h = heroIcon.GetComponent<heroIconUI>();
        h.heroIcon = heroIcon;
        h.buffPrefab = buffIcon;
        h.passivePrefab = passiveIcon;

        // the hand sits low: a card dragged up to the middle of the screen is played
        handField hand = add<handField>();
        hand.transform.localPosition = new Vector3(0, -300, 0);
        hand.cardPrefab = card;
        add<discardStage>();

        selectCardPanel sp = add<selectCardPanel>();
        sp.panel = obj("panel", sp.transform);
        sp.content = obj("content", sp.panel.transform).transform;
        sp.tip = obj("tip", sp.panel.transform, typeof(Text)).GetComponent<Text>();
        // The selection card prefab carries both cardInBattleUI and selectCardPrefab, each filled
        // inside the prefab.
        sp.selectCardPrefab = prefab("selectCard", typeof(cardInBattleUI), typeof(selectCardPrefab));

        BattleUIcontrol ui = add<BattleUIcontrol>();
        ui.damageText = prefab("damageText", typeof(Text));
        add<particleControl>();
        music(3);

        buffpassiveInfoUI bp = add<buffpassiveInfoUI>();
        bp.buffpassivePanel = obj("buffpassivePanel", bp.transform);
        bp.bpList = obj("bpList", bp.buffpassivePanel.transform).transform;
        bp.buffpassivePrefab = infoLine;

        cardInfoUI ci = add<cardInfoUI>();
        ci.cardInfoPanel = obj("cardInfoPanel", ci.transform);
        Transform cp = ci.cardInfoPanel.transform;
        ci.card = obj("card", cp, typeof(cardInBattleUI)).GetComponent<cardInBattleUI>();
        ci.tip = obj("tip", cp, typeof(Text)).GetComponent<Text>();
        ci.description = obj("description", cp);
        // upToggle calls showUpCard on every change, when turned on and when turned off.
        ci.upToggle = toggle("upToggle", cp, on => ci.showUpCard());

        bottomInfoUI b = add<bottomInfoUI>();
        heroInfoUI hi = obj("heroInfoPanel", b.transform, typeof(heroInfoUI)).GetComponent<heroInfoUI>();
        hi.passivePrefab = passiveIcon;
        hi.buffPrefab = buffIcon;
        b.heroInfoPanel = hi.gameObject;
        heroEquipUI he = obj("equipmentPanel", b.transform, typeof(heroEquipUI)).GetComponent<heroEquipUI>();
        // fill must run first: it gives each null itemList element its own Image child (itemList0,
        // itemList1, ...), and only then can a chosen child be added under each.
        fill(he.gameObject);
        foreach (Image item in he.itemList) obj("chosen", item.transform);
        b.equipmentPanel = he.gameObject;
        heroDeckUI hd = obj("deckPanel", b.transform, typeof(heroDeckUI)).GetComponent<heroDeckUI>();
        hd.showCardPrefab = showCard;
        b.deckPanel = hd.gameObject;

        systemControl sys = add<systemControl>();
        sys.successPanel = obj("successPanel", sys.transform);
        // The title repeats the panel's name, so when the panel is shown the show command prints a
        // line ending in successPanel/title: successPanel.
        obj("title", sys.successPanel.transform, typeof(Text)).GetComponent<Text>().text = "successPanel";
        sys.failurePanel = obj("failurePanel", sys.transform);
        obj("title", sys.failurePanel.transform, typeof(Text)).GetComponent<Text>().text = "failurePanel";

        // All ten panels are hidden only after every field and child has been set. heroIcon, the
        // hand and the controllers stay active.
        foreach (GameObject panel in new[] { pi.gameObject, mi.gameObject, sp.panel, bp.buffpassivePanel, ci.cardInfoPanel,
            hi.gameObject, he.gameObject, hd.gameObject, sys.successPanel, sys.failurePanel })
            panel.SetActive(false);
    }
}
