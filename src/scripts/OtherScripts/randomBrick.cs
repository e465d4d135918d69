/*
 * Holds one brick's random event data and fills it at most once. createRandomEvent draws the
 * option numbers, and startRandomEvent gives this brick's data to the shared randomEventUI and
 * shows its panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 随机砖块类
/// </summary>
public class randomBrickClass
{
    /// <summary>
    /// Set by createRandomEvent on its first call, so later calls keep the options already drawn.
    /// </summary>
    public bool haveData;       //是否被赋值了
    public int eventType = 1;   //随机事件类型
    public int[] badOptions = new int[2];      //坏选项的两个数
    public int[] goodOptions = new int[2];     //好选项的两个数
}


/// <summary>
/// 随机砖块
/// </summary>
public class randomBrick : MonoBehaviour
{
    public randomBrickClass rb = new randomBrickClass();
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 创建随机事件
    /// </summary>
    public void createRandomEvent()
    {
        if (rb.haveData)
        {
            return;
        }
        rb.haveData = true;

        // Only type 1 fills the options; any other type still sets haveData but leaves both arrays
        // at zero.
        if (rb.eventType == 1)  //随机因子
        {
            List<int> numberList = new List<int>();
            List<int> copyList;
            // The pool holds 1 to 9, because the loop stops before 10.
            for (int i = 1; i < 10; i++)
            {
                numberList.Add(i);
            }
            copyList = new List<int>(numberList);
            for (int i = 0; i < 2; i++)
            {
                int index;
                // The integer Random.Range excludes its maximum, so index always falls within the
                // list.
                index = Random.Range(0, copyList.Count);
                rb.badOptions[i] = copyList[index];

                // Removing the drawn value keeps the two numbers distinct; if 4 is drawn first,
                // the second draw comes from the eight remaining values.
                copyList.Remove(copyList[index]);
            }
            // A fresh copy lets the good options reuse numbers already picked as bad options.
            copyList = new List<int>(numberList);
            for (int i = 0; i < 2; i++)
            {
                int index;
                index = Random.Range(0, copyList.Count);
                rb.goodOptions[i] = copyList[index];

                copyList.Remove(copyList[index]);
            }
        }
    }

    public void startRandomEvent()
    {
        // The data is assigned before setRandomInfo runs, so the panel shows this brick's options.
        randomEventUI.instance.rb = rb;
        randomEventUI.instance.randomEventPanel.SetActive(true);
        randomEventUI.instance.setRandomInfo();
    }
}
