/*
 * Loads monster stats and monster skills from Excel/monster.xlsx under Application.dataPath.
 * readMonsterEcxel reads the whole workbook into a DataSet once, then runs two scoped blocks. The
 * first block parses the monster sheet into allMonsterInformation, and the second parses the
 * mSkill sheet into allmSkillInformation. In both sheets, row 0 holds the header names that choose
 * the target field, row 1 is skipped, and each later row becomes one record. Numeric stats fall
 * back to 0 when a cell is empty or not a whole number, and image paths get a folder prefix.
 */
using System.Collections.Generic;
using Excel;            //Excel表
using System.Data;      //DataSet

/// <summary>
/// One row of the monster sheet; skillList and passiveList hold the raw cell text, not parsed IDs.
/// </summary>
public class monsterInformation
{
    public string ID;
    public string name;
    public int hp;
    public int atk;
    public int def;
    public int hit;
    public int dodge;
    public int crit;
    public int thorny;
    public int turnHP;
    public int resist;
    public int type;
    public string skillList;
    public string passiveList;
    public string image;
    public monsterInformation()
    {
    }
}

/// <summary>
/// One row of the mSkill sheet; numeric columns are parsed, and the rest are kept as text.
/// </summary>
public class mSkillInformation
{
    public string ID;
    public string des;
    public int cold;
    public int weight;
    public string effectList;
    public string name;
    public string image;
    public mSkillInformation()
    {
    }
}

/// <summary>
/// 从Excel表格中读取怪物信息
/// </summary>
public class monsterExcel
{
    string filePath;   //路径
    /// <summary>
    /// readMonsterEcxel appends to both lists without clearing them.
    /// </summary>
    public List<monsterInformation> allMonsterInformation = new List<monsterInformation>(); //所有monster信息
    public List<mSkillInformation> allmSkillInformation = new List<mSkillInformation>(); //所有mSkill信息

    public void readMonsterEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/monster.xlsx";

        //打开并操作.xlsx文件
        using System.IO.FileStream fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        using Excel.IExcelDataReader excelDataReader = Excel.ExcelReaderFactory.CreateOpenXmlReader(fileStream);
        // AsDataSet reads every sheet up front, so the stream is closed before either sheet is
        // walked; the using declarations dispose the reader and stream when the method ends.
        System.Data.DataSet dataSet = excelDataReader.AsDataSet();
        fileStream.Close();

        {
            // The surrounding braces scope columnCount and rowCount, so the mSkill block can
            // declare the same names.
            int columnCount = dataSet.Tables["monster"].Columns.Count;
            int rowCount = dataSet.Tables["monster"].Rows.Count;

            // Data starts at index 2, because row 0 holds headers and row 1 is not read.
            for (int i = 2; i < rowCount; i++)
            {
                monsterInformation t = new monsterInformation(); //monster信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["monster"].Rows[i][j].ToString();
                    // Matching is by exact header text, so a renamed column leaves its field at
                    // the default without any error.
                    switch (dataSet.Tables["monster"].Rows[0][j].ToString())
                    {
                        case "ID":
                            t.ID = value;
                            break;
                        case "name":
                            t.name = value;
                            break;
                        case "hp":
                            // Cell text is never null after ToString, so each TryParse runs; for
                            // example, an empty hp cell or "12a" leaves hp at 0.
                            if (value != null) int.TryParse(value, out t.hp);
                            break;
                        case "atk":
                            if (value != null) int.TryParse(value, out t.atk);
                            break;
                        case "def":
                            if (value != null) int.TryParse(value, out t.def);
                            break;
                        case "hit":
                            if (value != null) int.TryParse(value, out t.hit);
                            break;
                        case "dodge":
                            if (value != null) int.TryParse(value, out t.dodge);
                            break;
                        case "crit":
                            if (value != null) int.TryParse(value, out t.crit);
                            break;
                        case "thorny":
                            if (value != null) int.TryParse(value, out t.thorny);
                            break;
                        case "turnHP":
                            if (value != null) int.TryParse(value, out t.turnHP);
                            break;
                        case "resist":
                            if (value != null) int.TryParse(value, out t.resist);
                            break;
                        case "type":
                            if (value != null) int.TryParse(value, out t.type);
                            break;
                        case "skillList":
                            t.skillList = value;
                            break;
                        case "passiveList":
                            t.passiveList = value;
                            break;
                        case "image":
                            // The monster/ prefix is added even to an empty cell, yielding
                            // "monster/".
                            t.image = "monster/" + value;
                            break;
                        default:
                            break;
                    }
                }
                allMonsterInformation.Add(t);
            }
        }

        {
            int columnCount = dataSet.Tables["mSkill"].Columns.Count;
            int rowCount = dataSet.Tables["mSkill"].Rows.Count;

            for (int i = 2; i < rowCount; i++)
            {
                // The local name s here is the skill record, not a cell string as in the other
                // loaders.
                mSkillInformation s = new mSkillInformation();
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["mSkill"].Rows[i][j].ToString();
                    switch (dataSet.Tables["mSkill"].Rows[0][j].ToString())
                    {
                        case "ID":
                            s.ID = value;
                            break;
                        case "des":
                            s.des = value;
                            break;
                        case "cold":
                            if (value != null) int.TryParse(value, out s.cold);
                            break;
                        case "weight":
                            if (value != null) int.TryParse(value, out s.weight);
                            break;
                        case "effectList":
                            s.effectList = value;
                            break;
                        case "name":
                            s.name = value;
                            break;
                        case "image":
                            // Skill images get the skill/ folder prefix unconditionally, so an
                            // empty cell gives "skill/".
                            s.image = "skill/" + value;
                            break;
                        default:
                            break;
                    }
                }
                allmSkillInformation.Add(s);
            }
        }
    }
}
