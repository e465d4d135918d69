/*
 * Pairs a suit ID with an integer count named sum.
 */
using UnityEngine;

public class suit 
{
    public string id;
    public int sum;

    public suit()
    {
    }
}
