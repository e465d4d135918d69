/*
 * Regenerates the JSON files that loadJson reads. For each table it fills a static object through
 * that type's read method, serialises it with JsonMapper.ToJson, and writes it to
 * Application.dataPath/Resources/json/<name>.json, matching loadJson's
 * Resources.Load("json/<name>") paths. In the editor Application.dataPath is the project's Assets
 * folder, so the output lands where Resources.Load finds it after import.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class saveJson
{
    static cardExcel cardAll = new cardExcel();
    static cardEffectExcel cardEffectAll = new cardEffectExcel();
    static buffExcel buffAll = new buffExcel();
    static passiveExcel passiveAll = new passiveExcel();
    static professionExcel professionAll = new professionExcel();
    static equipmentExcel equipmentAll = new equipmentExcel();
    static monsterExcel monsterAll = new monsterExcel();
    static mCombinationExcel mCombinationAll = new mCombinationExcel();
    static awardExcel awardAll = new awardExcel();

    public static void saveAsJson()
    {
        string jsonStr;

        // Tables are processed one after another; an exception part-way leaves earlier files
        // rewritten, the current one possibly already deleted, and later ones untouched.
        string filePath = Application.dataPath + "/Resources/json/card.json";
        // Delete followed by AppendAllText acts as an overwrite; without the delete the new JSON
        // would be appended after the old text and the file would no longer parse as one document.
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        // The fields are static and reused, so a second saveAsJson call reads into the same
        // objects as the first.
        cardAll.readCardEcxel();
        jsonStr = JsonMapper.ToJson(cardAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/cardEffect.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        cardEffectAll.readCardEffectEcxel();
        jsonStr = JsonMapper.ToJson(cardEffectAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/buff.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        buffAll.readBuffEcxel();
        jsonStr = JsonMapper.ToJson(buffAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/passive.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        passiveAll.readPassiveEcxel();
        jsonStr = JsonMapper.ToJson(passiveAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/profession.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        professionAll.readProfessionEcxel();
        jsonStr = JsonMapper.ToJson(professionAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/equipment.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        equipmentAll.readEquipmentEcxel();
        jsonStr = JsonMapper.ToJson(equipmentAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/monster.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        monsterAll.readMonsterEcxel();
        jsonStr = JsonMapper.ToJson(monsterAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/mCombination.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        // mCombination and award use a read method named readExcel rather than the per-table names
        // used above.
        mCombinationAll.readExcel();
        jsonStr = JsonMapper.ToJson(mCombinationAll);
        File.AppendAllText(filePath, jsonStr);

        filePath = Application.dataPath + "/Resources/json/award.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        awardAll.readExcel();
        jsonStr = JsonMapper.ToJson(awardAll);
        File.AppendAllText(filePath, jsonStr);
    }
}
