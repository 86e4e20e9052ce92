/*
 * Holds twelve integer attribute values in three groups of four (buy, level, fashion), each group
 * covering sing, dance, sporty and temperament. An ATTR_TYPE routes reads and writes to the
 * matching field, and a separate method prices one buy step from the current value.
 */
using UnityEngine;

public class Attribute
{
	//buy value;
	private TssSdtInt m_AttrSingBuy;       
	private TssSdtInt m_AttrDanceBuy;      
	private TssSdtInt m_SportyBuy;  
	private TssSdtInt m_TemperamentBuy; 

	//level value
	private TssSdtInt m_AttrSingLevel;     
	private TssSdtInt m_AttrDanceLevel;    
	private TssSdtInt m_SportyLevel;  
	private TssSdtInt m_TemperamentLevel;

	//fashion value
	private TssSdtInt m_AttrSingFashion;    
	private TssSdtInt m_AttrDanceFashion;    
	private TssSdtInt m_SportyFashion;  
	private TssSdtInt m_TemperamentFashion;

	/// <summary>
	/// Writes nValue into the field selected by AttType. The *_Start case of each group writes that
	/// group's sing field. Any type outside the twelve handled cases is ignored without error.
	/// </summary>
	public void SetAttribute(ATTR_TYPE AttType, int nValue)
	{
		switch (AttType)
		{
			case ATTR_TYPE.at_Buy_Start:
				m_AttrSingBuy = nValue;  
				break;
			case ATTR_TYPE.at_Dance_Buy:
				m_AttrDanceBuy = nValue;
				break;
			case ATTR_TYPE.at_Sporty_Buy:
				m_SportyBuy = nValue;  
				break;
			case ATTR_TYPE.at_Temperament_Buy:
				m_TemperamentBuy = nValue;
				break;

			case ATTR_TYPE.at_Level_Start:
				m_AttrSingLevel = nValue;    
				break;
			case ATTR_TYPE.at_Dance_Level:
				m_AttrDanceLevel = nValue;  
				break;
			case ATTR_TYPE.at_Sporty_Level:
				m_SportyLevel = nValue;  
				break;
			case ATTR_TYPE.at_Temperament_Level:
				m_TemperamentLevel = nValue;
				break;

			case ATTR_TYPE.at_Fashion_Start:
				m_AttrSingFashion = nValue;    
				break;
			case ATTR_TYPE.at_Dance_Fashion:
				m_AttrDanceFashion = nValue;    
				break;
			case ATTR_TYPE.at_Sporty_Fashion:
				m_SportyFashion = nValue;  
				break;
			case ATTR_TYPE.at_Temperament_Fashion:
				m_TemperamentFashion = nValue;
				break;

			default:
				break;

		}

	}

	/// <summary>
	/// Uses the same case-to-field mapping as SetAttribute. Any unhandled type returns 0, so a 0
	/// result does not tell an unknown type apart from a stored 0.
	/// </summary>
	public int GetAttribute(ATTR_TYPE AttType)
	{
		int nAttValue = 0;
		switch (AttType)
		{
			case ATTR_TYPE.at_Buy_Start:
				nAttValue = m_AttrSingBuy;
				break;
			case ATTR_TYPE.at_Dance_Buy:
				nAttValue = m_AttrDanceBuy;
				break;
			case ATTR_TYPE.at_Sporty_Buy:
				nAttValue = m_SportyBuy;
				break;
			case ATTR_TYPE.at_Temperament_Buy:
				nAttValue = m_TemperamentBuy;
				break;

			case ATTR_TYPE.at_Level_Start:
				nAttValue = m_AttrSingLevel;
				break;
			case ATTR_TYPE.at_Dance_Level:
				nAttValue = m_AttrDanceLevel;
				break;
			case ATTR_TYPE.at_Sporty_Level:
				nAttValue = m_SportyLevel;
				break;
			case ATTR_TYPE.at_Temperament_Level:
				nAttValue = m_TemperamentLevel;
				break;

			case ATTR_TYPE.at_Fashion_Start:
				nAttValue = m_AttrSingFashion;
				break;
			case ATTR_TYPE.at_Dance_Fashion:
				nAttValue = m_AttrDanceFashion;
				break;
			case ATTR_TYPE.at_Sporty_Fashion:
				nAttValue = m_SportyFashion;
				break;
			case ATTR_TYPE.at_Temperament_Fashion:
				nAttValue = m_TemperamentFashion;
				break;

			default:
				break;
		}
		return nAttValue;
	}

	/// <summary>
	/// Picks a tier from the current value: below 30 costs 10000, 30–59 costs 20000, 60–89 costs
	/// 40000, and 90 or more costs 80000. Example: 45 fails the first test and passes the second,
	/// so it costs 20000. Negative values fall in the cheapest tier.
	/// </summary>
	public int GetBuyAttrCost( int nAttValue)
	{
		if (nAttValue < 30)
		{
			return 10000;

		}
		if (nAttValue < 60)
		{
			return 20000;
		
		}
		if (nAttValue <90)
		{
			return 40000 ;
		}

		
		return 80000;

	}

}
