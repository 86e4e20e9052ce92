/*
 * Maps a fixed set of integer grade codes to CommonEnum.Evaluation values, from 31000 for D up to
 * 37000 for SSS.
 */
using System;
using UnityEngine;

class Evaluation
{
    public static CommonEnum.Evaluation Parse(int grade)
    {
        switch (grade)
        {
            case 34000: return CommonEnum.Evaluation.A;
            case 33000: return CommonEnum.Evaluation.B;
            case 32000: return CommonEnum.Evaluation.C;
            case 31000: return CommonEnum.Evaluation.D;
            case 35000: return CommonEnum.Evaluation.S;
            case 36000: return CommonEnum.Evaluation.SS;
            case 37000: return CommonEnum.Evaluation.SSS;
            // Any code outside the seven listed values throws.
            default:
                throw new System.Exception();
        }
    }
}
