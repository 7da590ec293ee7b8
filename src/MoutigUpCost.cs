/*
 * Holds one mounting's per-level values, filled by ReadData from Data/MoutigUpCost.
 */
using System.Collections.Generic;

//挂载升级表
public class MoutigUpCost
{
    public List<MoutigUpLevel> CoseValue;   //下标为等级
}
