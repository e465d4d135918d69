/*
 * Loads the profession stats from Excel/profession.xlsx under Application.dataPath.
 * readProfessionEcxel reads the workbook into a DataSet and turns each row of the sheet
 * "profession", from row 2 on, into a professionInformation appended to allProfessionInformation.
 * Row 0 holds the column names that decide which field each cell fills; professionInformation
 * itself is a plain record of two strings and fourteen ints.
 */
using System.Collections.Generic;

/// <summary>
/// 职业信息
/// </summary>
public class professionInformation
{
    public string name;     //姓名
    public string des;      //解释
    public int hp;          //血量
    public int mp;          //魔法值
    public int atk;         //攻击力
    public int def;         //防御力
    public int hit;         //命中率
    public int dodge;       //闪避率
    public int crit;        //暴击率
    public int thorny;      //反伤
    public int cardHP;      //卡牌恢复血
    public int turnHP;      //每回合恢复血
    public int turnMP;      //每回合恢复魔法
    public int drawCardNum; //每回合抽卡数
    public int handCardNum; //手持卡牌上限
    public int resist;      //抵抗
}

/// <summary>
/// 从Excel表格中读取职业信息
/// </summary>
public class professionExcel
{
    string filePath;   //路径
    /// <summary>
    /// Only appended to, so calling readProfessionEcxel again adds every row a second time.
    /// </summary>
    public List<professionInformation> allProfessionInformation = new List<professionInformation>(); //所有profession信息

    public void readProfessionEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/profession.xlsx";

        //打开并操作.xlsx文件
        using System.IO.FileStream fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        using Excel.IExcelDataReader excelDataReader = Excel.ExcelReaderFactory.CreateOpenXmlReader(fileStream);
        System.Data.DataSet dataSet = excelDataReader.AsDataSet();
        // Everything is in the DataSet by now, so the file can be closed before the rows are read.
        fileStream.Close();

        {
            // A workbook without a "profession" sheet gives a null table here and a
            // NullReferenceException.
            int columnCount = dataSet.Tables["profession"].Columns.Count;
            int rowCount = dataSet.Tables["profession"].Rows.Count;

            // Row 1 is skipped besides the header row, so 4 rows give 2 professions.
            for (int i = 2; i < rowCount; i++)
            {
                professionInformation t = new professionInformation(); //profession信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["profession"].Rows[i][j].ToString();
                    // Columns are found by header text, in any order; unknown headers are skipped,
                    // and a missing column leaves its field at 0 or null.
                    switch (dataSet.Tables["profession"].Rows[0][j].ToString())
                    {
                        case "name":
                            t.name = value;
                            break;
                        case "des":
                            t.des = value;
                            break;
                        case "hp":
                            // No empty check is needed: an empty cell, text that is not an
                            // integer, or a number beyond int range such as 3000000000 makes
                            // TryParse write 0.
                            int.TryParse(value, out t.hp);
                            break;
                        case "mp":
                            int.TryParse(value, out t.mp);
                            break;
                        case "atk":
                            int.TryParse(value, out t.atk);
                            break;
                        case "def":
                            int.TryParse(value, out t.def);
                            break;
                        case "hit":
                            int.TryParse(value, out t.hit);
                            break;
                        case "dodge":
                            int.TryParse(value, out t.dodge);
                            break;
                        case "crit":
                            int.TryParse(value, out t.crit);
                            break;
                        case "thorny":
                            int.TryParse(value, out t.thorny);
                            break;
                        case "cardHP":
                            int.TryParse(value, out t.cardHP);
                            break;
                        case "turnHP":
                            int.TryParse(value, out t.turnHP);
                            break;
                        case "turnMP":
                            int.TryParse(value, out t.turnMP);
                            break;
                        case "drawCardNum":
                            int.TryParse(value, out t.drawCardNum);
                            break;
                        case "handCardNum":
                            int.TryParse(value, out t.handCardNum);
                            break;
                        case "resist":
                            int.TryParse(value, out t.resist);
                            break;
                        default:
                            break;
                    }
                }
                // Every row from 2 on is added, even one whose cells are all empty, giving an
                // entry with an empty name and zero stats.
                allProfessionInformation.Add(t);
            }
        }
    }
}
