/*
 * Energy count with a cap constant of 5 and a recovery time defaulting to 300.
 */
using UnityEngine;

public class Energy
{
    public const int MaxEnergy = 5;
    public TssSdtInt num;
    public TssSdtFloat remainRecoverTime;
    public TssSdtFloat totalRecoverTime = 5f * 60;
}
