// Stands in for the NGUI infinite-list add-on's InfiniteItemBehavior: one pooled row and the data index it shows.
using UnityEngine;

public class InfiniteItemBehavior : MonoBehaviour
{
	public InfiniteListPopulator listPopulator;
	public int itemNumber;
	public int itemDataIndex;
	public float m_ItemHeight;
	public BoxCollider thisCollider;

	void Awake()
	{
		thisCollider = GetComponent<BoxCollider>();
	}

	void OnClick()
	{
		if (listPopulator != null) listPopulator.itemIsClicked(itemDataIndex);
	}

	public void DeleteItem()
	{
		if (listPopulator != null) listPopulator.DeleteItemByIdx(itemDataIndex);
	}
}
