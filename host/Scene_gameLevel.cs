// The scene table: gameLevel. The components with an instance sit on active objects;
// each panel they open is a child that starts inactive, holding the component's other fields.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the map scene from gameLevelControl's brick prefabs and one controller per panel,
    /// each panel finished by into(). Scenes.build fills whatever is still null afterwards.
    /// </summary>
    static void gameLevel()
    {
        GameObject card = prefab("card", typeof(UIcard));

        gameLevelControl g = add<gameLevelControl>();
        // Boss bricks reuse monsterBrick, and the level-up and delete bricks share UpDeleteBrick.
        // Only the monster brick also carries an Image, and the empty brick carries nothing but
        // brickAll.
        g.monsterBrickPrefab = brick("monsterBrick", typeof(monsterBrick), typeof(Image));
        g.bossBrickPrefab = brick("bossBrick", typeof(monsterBrick));
        g.shopBrickPrefab = brick("shopBrick", typeof(shopBrick));
        g.levelUpBrickPrefab = brick("levelUpBrick", typeof(UpDeleteBrick));
        g.deleteCardBrickPrefab = brick("deleteCardBrick", typeof(UpDeleteBrick));
        g.dropBrickPrefab = brick("dropBrick", typeof(dropBrick));
        // Replaces whatever sprite array prefab() left with two blank sprites, sprite0 and
        // sprite1.
        g.dropBrickPrefab.GetComponent<dropBrick>().sp = sprites(2).ToArray();
        g.randomBrickPrefab = brick("randomBrick", typeof(randomBrick));
        g.emptyBrickPrefab = brick("emptyBrick");
        g.columnSignPrefab = prefab("columnSign");
        Engine.buildingAssets = true;
        // columnSign carries no components, so prefab() made no children. The sign added here,
        // kept inside the prefab by buildingAssets, is therefore child 0, which is hidden on the
        // next line.
        new GameObject("sign").transform.SetParent(g.columnSignPrefab.transform);
        Engine.buildingAssets = false;
        g.columnSignPrefab.transform.GetChild(0).gameObject.SetActive(false);

        awardInfoUI a = add<awardInfoUI>();
        a.awardInfoPanel = obj("awardInfoPanel", a.transform);
        // into fills awardInfoUI's remaining fields, des and tips among them, then moves them into
        // the panel. Only after that can they be hidden.
        into(a.awardInfoPanel);
        a.des.SetActive(false);
        a.tips.SetActive(false);

        shopUI s = add<shopUI>();
        s.shopPanel = obj("shopPanel", s.transform);
        // The component's own arrays must hold at least six slots. Each shop card gets a frame and
        // a price Text under it, and into's fill leaves these slots alone because they are no
        // longer null.
        for (int i = 0; i < 6; i++)
        {
            s.cardInShop[i] = obj("cardInShop" + i, s.shopPanel.transform, typeof(UIcard)).GetComponent<UIcard>();
            s.kuang[i] = obj("kuang", s.cardInShop[i].transform);
            s.priceText[i] = obj("price", s.cardInShop[i].transform, typeof(Text)).GetComponent<Text>();
        }
        into(s.shopPanel);

        UpDeleteUI u = add<UpDeleteUI>();
        u.udCardPrefab = prefab("udCard", typeof(UIcard), typeof(udCard));
        // kuang exists only after prefab() has filled udCard, so it is hidden afterwards, on the
        // prefab itself.
        u.udCardPrefab.GetComponent<udCard>().kuang.SetActive(false);
        u.UpDeletePanel = obj("UpDeletePanel", u.transform);
        into(u.UpDeletePanel);

        randomEventUI r = add<randomEventUI>();
        r.treasurePrefab = prefab("treasure", typeof(Image));
        r.tipText = prefab("tipText", typeof(Text));
        r.randomEventPanel = obj("randomEventPanel", r.transform);
        r.chooseP = obj("chooseP", r.randomEventPanel.transform);
        r.chestP = obj("chestP", r.randomEventPanel.transform);
        r.bad1 = obj("bad1", r.chooseP.transform, typeof(Text)).GetComponent<Text>();
        r.bad2 = obj("bad2", r.chooseP.transform, typeof(Text)).GetComponent<Text>();
        r.good1 = obj("good1", r.chooseP.transform, typeof(Text)).GetComponent<Text>();
        r.good2 = obj("good2", r.chooseP.transform, typeof(Text)).GetComponent<Text>();
        r.badKuang = obj("badKuang", r.chooseP.transform);
        r.goodKuang = obj("goodKuang", r.chooseP.transform);
        r.badKuang.SetActive(false);
        r.goodKuang.SetActive(false);
        // cList's length comes from the component, and each chest Image goes under chestP.
        for (int i = 0; i < r.cList.Length; i++) r.cList[i] = obj("chest" + i, r.chestP.transform, typeof(Image)).GetComponent<Image>();
        into(r.randomEventPanel);
        // chooseP and chestP already sit under the panel, so into leaves them there. They are
        // hidden after it, while into hides the panel itself.
        r.chooseP.SetActive(false);
        r.chestP.SetActive(false);

        bottomIconUI b = add<bottomIconUI>();
        b.heroAttrPanel = obj("heroAttrPanel", b.transform, typeof(heroAttrUI));
        b.heroItemPanel = obj("heroItemPanel", b.transform, typeof(heroItemUI));
        heroItemUI h = b.heroItemPanel.GetComponent<heroItemUI>();
        for (int i = 0; i < 6; i++)
        {
            // Each of the six equipment slots gets an Image with a hidden kuang child, and a
            // button object whose child named text holds the slot's Text. The four knapsack slots
            // below repeat this.
            h.itemList[i] = obj("item" + i, h.transform, typeof(Image)).GetComponent<Image>();
            obj("kuang", h.itemList[i].transform).SetActive(false);
            h.equipButton[i] = obj("text", obj("equipButton" + i, h.transform).transform, typeof(Text)).GetComponent<Text>();
        }
        for (int i = 0; i < 4; i++)
        {
            h.knapsack[i] = obj("knapsack" + i, h.transform, typeof(Image)).GetComponent<Image>();
            obj("kuang", h.knapsack[i].transform).SetActive(false);
            h.knapsackButton[i] = obj("text", obj("knapsackButton" + i, h.transform).transform, typeof(Text)).GetComponent<Text>();
        }
        b.heroCardPanel = obj("heroCardPanel", b.transform, typeof(heroCardUI));
        b.heroCardPanel.GetComponent<heroCardUI>().showCardPrefab = card;
        b.heroAttrPanel.SetActive(false);
        b.heroItemPanel.SetActive(false);
        b.heroCardPanel.SetActive(false);

        cardTipsUI c = add<cardTipsUI>();
        c.cardTipsPanel = obj("cardTipsPanel", c.transform);
        into(c.cardTipsPanel);
        // Wired after into, since upToggle only exists once fill has created it. Every change
        // calls showUpCard.
        c.upToggle.onValueChanged += on => c.showUpCard();

        music(2);
    }

    // a brick prefab: brickAll (mask1 on, mask2 and mask3 off) and the given components
    static GameObject brick(string name, params System.Type[] types)
    {
        // brickAll comes first in the component list. prefab()'s fill creates its mask objects, so
        // mask2 and mask3 can be hidden here while mask1 stays active.
        GameObject go = prefab(name, new[] { typeof(brickAll) }.Concat(types).ToArray());
        go.GetComponent<brickAll>().mask2.SetActive(false);
        go.GetComponent<brickAll>().mask3.SetActive(false);
        return go;
    }

    // fills the fields of the panel's owner, moves them into the panel and hides it
    static void into(GameObject panel)
    {
        // The panel must already be a child of the controller's object, as obj(name,
        // controller.transform) makes it.
        Transform owner = panel.transform.parent;
        fill(owner.gameObject);
        // Every child of the owner except the panel moves into the panel, both fill's new children
        // and any made before. The panel field itself was already set, so fill made no second
        // copy.
        foreach (Transform t in owner)
            if (t != panel.transform) t.SetParent(panel.transform);
        panel.SetActive(false);
    }
}
