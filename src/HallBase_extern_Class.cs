/*
 * Two plain data holders with public fields and no behaviour of their own.
 */
using UnityEngine;

public class achieve
{
    public int id;
    public long val;
}
public class InputInfo
{
    public int money;
    public int level;
    public int givetype;
    public long givevalue;
    public long coin;
    public int descindex;
}
