/*
 * Holds the game's data tables in static fields and fills them from JSON text assets under
 * Resources/json. Every field starts as an empty instance, so a read before loading finds an empty
 * object rather than a null field. loadjson must run before code such as UIcontrol.showCard or
 * greenEquipmentInShow.setInfo reads these tables; each call replaces every table object.
 */
using UnityEngine;
using LitJson;

public class loadJson
{
    public static cardExcel allCard = new cardExcel();
    public static cardEffectExcel allCardEffect = new cardEffectExcel();
    public static buffExcel allBuff = new buffExcel();
    public static passiveExcel allPassive = new passiveExcel();
    public static professionExcel allProfession = new professionExcel();
    public static equipmentExcel allEquipment = new equipmentExcel();
    public static monsterExcel allMonster = new monsterExcel();
    public static mCombinationExcel allmCombination = new mCombinationExcel();
    public static awardExcel allAward = new awardExcel();


    public static void loadjson()
    {
        TextAsset loadText = null;
        // A missing asset or a non-text asset gives null here, and the .text access then throws,
        // stopping the remaining loads and leaving later tables as they were.
        loadText = Resources.Load("json/card") as TextAsset;
        // LitJson maps JSON keys onto the public members of cardExcel; the same pattern repeats
        // for each table below.
        allCard = JsonMapper.ToObject<cardExcel>(loadText.text);

        loadText = Resources.Load("json/cardEffect") as TextAsset;
        allCardEffect = JsonMapper.ToObject<cardEffectExcel>(loadText.text);

        loadText = Resources.Load("json/buff") as TextAsset;
        allBuff = JsonMapper.ToObject<buffExcel>(loadText.text);

        loadText = Resources.Load("json/passive") as TextAsset;
        allPassive = JsonMapper.ToObject<passiveExcel>(loadText.text);

        loadText = Resources.Load("json/profession") as TextAsset;
        allProfession = JsonMapper.ToObject<professionExcel>(loadText.text);

        loadText = Resources.Load("json/equipment") as TextAsset;
        allEquipment = JsonMapper.ToObject<equipmentExcel>(loadText.text);

        loadText = Resources.Load("json/monster") as TextAsset;
        allMonster = JsonMapper.ToObject<monsterExcel>(loadText.text);

        loadText = Resources.Load("json/mCombination") as TextAsset;
        allmCombination = JsonMapper.ToObject<mCombinationExcel>(loadText.text);

        loadText = Resources.Load("json/award") as TextAsset;
        allAward = JsonMapper.ToObject<awardExcel>(loadText.text);
    }
}
