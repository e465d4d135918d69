using System.Collections.Generic;

/// <summary>
/// 从Excel表格中读取怪物信息
/// </summary>
public class monsterExcel
{
    string filePath;   //路径
    public List<monsterInformation> allMonsterInformation = new List<monsterInformation>(); //所有monster信息
    public List<mSkillInformation> allmSkillInformation = new List<mSkillInformation>(); //所有mSkill信息

    public void readMonsterEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/monster.xlsx";

        //打开并操作.xlsx文件
        using System.IO.FileStream fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        using Excel.IExcelDataReader excelDataReader = Excel.ExcelReaderFactory.CreateOpenXmlReader(fileStream);
        System.Data.DataSet dataSet = excelDataReader.AsDataSet();
        fileStream.Close();

        {
            int columnCount = dataSet.Tables["monster"].Columns.Count;
            int rowCount = dataSet.Tables["monster"].Rows.Count;

            for (int i = 2; i < rowCount; i++)
            {
                monsterInformation t = new monsterInformation(); //monster信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["monster"].Rows[i][j].ToString();
                    switch (dataSet.Tables["monster"].Rows[0][j].ToString())
                    {
                        case "ID":
                            t.ID = value;
                            break;
                        case "name":
                            t.name = value;
                            break;
                        case "hp":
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

/// <summary>
/// 被动信息
/// </summary>
public class passiveInformation
{
    public string ID;
    public string desc;
    public string eventType;
    public string eventParam;
    public string actionEffect;
    public int sameID;
    public int priority;
    public string picture;

    public passiveInformation()
    {
    }

    public passiveInformation(passiveInformation p)
    {
        ID = p.ID;
        desc = p.desc;
        eventType = p.eventType;
        eventParam = p.eventParam;
        actionEffect = p.actionEffect;
        sameID = p.sameID;
        priority = p.priority;
        picture = p.picture;
    }
}

/// <summary>
/// 从Excel表格中读取被动信息
/// </summary>
public class passiveExcel
{
    string filePath;   //路径
    public List<passiveInformation> allPassiveInformation = new List<passiveInformation>(); //所有passive信息
    public List<passiveInformation> allMPassiveInformation = new List<passiveInformation>(); //所有mPassive信息

    public void readPassiveEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/passive.xlsx";

        //打开并操作.xlsx文件
        using System.IO.FileStream fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        using Excel.IExcelDataReader excelDataReader = Excel.ExcelReaderFactory.CreateOpenXmlReader(fileStream);
        System.Data.DataSet dataSet = excelDataReader.AsDataSet();
        fileStream.Close();

        {
            int columnCount = dataSet.Tables["passive"].Columns.Count;
            int rowCount = dataSet.Tables["passive"].Rows.Count;

            for (int i = 2; i < rowCount; i++)
            {
                passiveInformation t = new passiveInformation(); //passive信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["passive"].Rows[i][j].ToString();
                    switch (dataSet.Tables["passive"].Rows[0][j].ToString())
                    {
                        case "ID":
                            t.ID = value;
                            break;
                        case "desc":
                            t.desc = value;
                            break;
                        case "eventType":
                            t.eventType = value;
                            break;
                        case "eventParam":
                            t.eventParam = value;
                            break;
                        case "actionEffect":
                            t.actionEffect = value;
                            break;
                        case "sameID":
                            if (value != "") int.TryParse(value, out t.sameID);
                            break;
                        case "priority":
                            if (value != "") int.TryParse(value, out t.priority);
                            break;
                        case "picture":
                            if (value != "") t.picture = "passive/" + value;
                            break;
                        default:
                            break;
                    }
                }
                allPassiveInformation.Add(t);
            }
        }

        {
            int columnCount = dataSet.Tables["mPassive"].Columns.Count;
            int rowCount = dataSet.Tables["mPassive"].Rows.Count;

            for (int i = 2; i < rowCount; i++)
            {
                passiveInformation t = new passiveInformation(); //mPassive信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["mPassive"].Rows[i][j].ToString();
                    switch (dataSet.Tables["mPassive"].Rows[0][j].ToString())
                    {
                        case "ID":
                            t.ID = value;
                            break;
                        case "desc":
                            t.desc = value;
                            break;
                        case "eventType":
                            t.eventType = value;
                            break;
                        case "eventParam":
                            t.eventParam = value;
                            break;
                        case "actionEffect":
                            t.actionEffect = value;
                            break;
                        case "sameID":
                            if (value != "") int.TryParse(value, out t.sameID);
                            break;
                        case "priority":
                            if (value != "") int.TryParse(value, out t.priority);
                            break;
                        case "picture":
                            if (value != "") t.picture = "passive/" + value;
                            break;
                        default:
                            break;
                    }
                }
                allMPassiveInformation.Add(t);
            }
        }
    }
}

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
    public List<professionInformation> allProfessionInformation = new List<professionInformation>(); //所有profession信息

    public void readProfessionEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/profession.xlsx";

        //打开并操作.xlsx文件
        using System.IO.FileStream fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        using Excel.IExcelDataReader excelDataReader = Excel.ExcelReaderFactory.CreateOpenXmlReader(fileStream);
        System.Data.DataSet dataSet = excelDataReader.AsDataSet();
        fileStream.Close();

        {
            int columnCount = dataSet.Tables["profession"].Columns.Count;
            int rowCount = dataSet.Tables["profession"].Rows.Count;

            for (int i = 2; i < rowCount; i++)
            {
                professionInformation t = new professionInformation(); //profession信息
                for (int j = 0; j < columnCount; j++)
                {
                    string value = dataSet.Tables["profession"].Rows[i][j].ToString();
                    switch (dataSet.Tables["profession"].Rows[0][j].ToString())
                    {
                        case "name":
                            t.name = value;
                            break;
                        case "des":
                            t.des = value;
                            break;
                        case "hp":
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
                allProfessionInformation.Add(t);
            }
        }
    }
}
