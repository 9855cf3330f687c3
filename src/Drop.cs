/*
 * Lets a slot accept a dragged item. If the slot already holds one, the held item moves to the
 * dragged item's previous parent, and the two entries found by matching sprites trade places in
 * Inv.list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Drop : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData eventData)
    {
        //ドロップした時
        Drag d = eventData.pointerDrag.GetComponent<Drag>();
        //Dragクラスがあったら
        if (d != null)
        {
            //子供がいたら
            if (transform.childCount > 0)
            {
                //同時に動かすよう作成
                int draggedIndex = Inv.list.FindIndex(x => x.sprite == d.GetComponent<Image>().sprite);
                // Both indexes are looked up before any reparenting, while GetChild(0) is still
                // the item already in the slot.
                int occupantIndex = Inv.list.FindIndex(x => x.sprite == transform.GetChild(0).GetComponent<Image>().sprite);
                transform.GetChild(0).SetParent(d.old);
                Item item = Inv.list[draggedIndex];
                Inv.list[draggedIndex] = Inv.list[occupantIndex];
                Inv.list[occupantIndex] = item;
                //もともとドラッグしていたものをスロットへいれる
            }
            //自分の子供に入れる
            d.gameObject.transform.SetParent(transform);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
