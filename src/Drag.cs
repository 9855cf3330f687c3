using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Drag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform canv;
    public Transform old;
    public void OnBeginDrag(PointerEventData eventData)//スワイプを検知
    {
        //スワイプ状態にする
        old = transform.parent;
        // Parenting to the canvas draws the item above the slots while it is dragged.
        transform.SetParent(canv);

        // Lets raycasts pass through the item so the slot under the pointer gets OnDrop.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
    public void OnDrag(PointerEventData eventData)//ドラッグ中に呼ばれる
    {
        //画像をスワイプしていく
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)//ドラッグが終了すると呼ばれる
    {
        // A Drop slot has already taken the item if its parent is no longer the canvas.
        if(transform.parent == canv)
        {
            transform.SetParent(old);
        }
        //スワイプ状態をやめる
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        canv = GameObject.Find("Canvas").transform;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
