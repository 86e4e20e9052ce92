/*
 * Keeps a registry that binds NGUI labels to player values by data type. Attach registers a label
 * once per type and fills it right away. Detach unregisters it. Reset reads the current value from
 * PlayerSys and writes the same text to every label registered under that type. Labels change only
 * on Attach or Reset, so code that changes a player value has to call Reset for that type.
 */
using System.Collections.Generic;
using UnityEngine;

public class LabelDataBinding
{
    private LabelDataBinding()
    { }

    /// <summary>
    /// The private constructor makes this eagerly created instance the only one.
    /// </summary>
    public static readonly LabelDataBinding Instance = new LabelDataBinding();

    // different datatype may have same label
    private Dictionary<DataType, List<UILabel>> mapLabel = new Dictionary<DataType, List<UILabel>>();

    public enum DataType
    {
        Name,
        Gold,
        Diamond,
        LovePoint,
        ExtraEnergy,
        RemindEnergyRecoverColdDownTime,
        Level
    }

    public void Attach(DataType type, UILabel label)
    {
        if (label == null)
        {
            return;
        }

        if (!mapLabel.ContainsKey(type))
        {
            mapLabel.Add(type, new List<UILabel>());
        }

        // A label that is already registered is ignored and is not refreshed again.
        if (mapLabel[type].Contains(label))
        {
            return;
        }

        mapLabel[type].Add(label);

        // Fills only the labels of this type, so the new label shows the current value at once.
        Reset(type);
    }

    public void Detach(DataType type, UILabel label)
    {
        if (label == null)
        {
            return;
        }

        if (!mapLabel.ContainsKey(type))
        {
            return;
        }

        // Removing a label that is not in the list has no effect. The type's list stays in the map
        // even when it becomes empty.
        mapLabel[type].Remove(label);
    }

    public void Reset(DataType type)
    {
        this.SetText(type, this.GetDataString(type));
    }

    private void SetText(DataType type, string text)
    {
        if (!this.mapLabel.ContainsKey(type))
        {
            return;
        }

        for (int i = 0; i < this.mapLabel[type].Count; i++)
        {
            UILabel label = this.mapLabel[type][i];
            // Unity's null check is also true for destroyed labels. Those entries stay in the list
            // and are skipped here.
            if (label == null)
            {
                continue;
            }

            label.text = text;
        }
    }

    private string GetDataString(DataType type)
    {
        PlayerSys system = CGameRoot.GetGameSystem<PlayerSys>();
        if (system == null)
        {
            // Without PlayerSys every label of the type is set to an empty string.
            return string.Empty;
        }

        switch (type)
        {
            case DataType.Name:
                {
                    return system.self.name;
                }
            case DataType.ExtraEnergy:
                {
                    // Shows only the energy above 5. Energy 7 gives "2", and 5 or less gives empty
                    // text.
                    return system.self.energy.num > 5 ? (system.self.energy.num - 5).ToString() : string.Empty;
                }
            case DataType.RemindEnergyRecoverColdDownTime:
                {
                    // The recovery countdown shows only below 5 energy. At exactly 5, both this
                    // label and the extra-energy label are empty.
                    return system.self.energy.num < 5 ? system.self.energy.remainRecoverTime.ToString() : string.Empty;
                }
            case DataType.Level:
                {
                    return "Lv " + system.self.level.ToString();
                }
            case DataType.Gold:
                {
                    return system.self.gold.ToString();
                }
            case DataType.Diamond:
                {
                    return system.self.diamond.ToString();
                }
            case DataType.LovePoint:
                {
                    return system.self.lovePoint.ToString();
                }
            default:
                {
                    return string.Empty;
                }
        }
    }
}
