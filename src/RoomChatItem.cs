/*
 * Sizes one chat line in an infinite list. SetWords styles and fills the label and copies the
 * label's resulting height to the list item; one frame later, it fits the item's collider to that
 * height.
 */
using UnityEngine;
using System.Collections;

public class RoomChatItem : MonoBehaviour
{
    public UILabel m_Words;
    public int m_Height;
    InfiniteItemBehavior m_Item;

    void Awake()
    {
        m_Item = gameObject.GetComponent<InfiniteItemBehavior>();
    }

    public void SetWords(string str)
    {
        if (m_Words != null)
        {
            m_Words.fontSize = 22;
            m_Words.spacingY = 2;
            m_Words.text = str;
       
            m_Height = m_Words.height;
            if (m_Item == null)
            {
                m_Item = gameObject.GetComponent<InfiniteItemBehavior>();
            }
            m_Item.m_ItemHeight = m_Height;
            // The coroutine is started by name, so the method must keep the name SetCollision.
            StartCoroutine("SetCollision");
        }
    }

    IEnumerator SetCollision()
    {
        yield return null;
        if (m_Item != null)
        {
            if (m_Item.thisCollider)
            {
                // Keeps the collider's x and z, centres it vertically at zero and makes it as tall
                // as the text.
                m_Item.thisCollider.center = new Vector3(m_Item.thisCollider.center.x, 0, m_Item.thisCollider.center.z);
                m_Item.thisCollider.size = new Vector3(m_Item.thisCollider.size.x, m_Height, m_Item.thisCollider.size.z);
            }
        }
    }
}
