/*
 * Lets the player press, drag and drop a hand card. Pressing enlarges the card, lifts it and
 * brings it to the front. During the hero's turn the card follows the pointer. Dropping below
 * height 130 restores the hand layout; higher drops pass the card to discardStage. On release,
 * scale and the sibling order from handField are restored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class cardDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private GameObject root;
    private Transform onDragCard;
    [HideInInspector]
    public int index;
    [HideInInspector]
    public float xposition;
    [HideInInspector]
    public float yposition;
    [HideInInspector]
    public float oxposition;
    [HideInInspector]
    public float oyposition;
    [HideInInspector]
    public Transform mytransform;
    [HideInInspector]
    public Vector3 targetPos;
    bool isDraging = false;
    private Vector3 oLocalPosition;
    private Vector3 oLocalScale;

    public cardInBattleUI myUIcard;//该卡片UI

    public GameObject xzk;

    // Use this for initialization
    void Awake()
    {
        mytransform = transform;

        // This starting scale is the base for the 1.5x enlargement and for every reset.
        oLocalScale = transform.localScale;
    }

    void Start()
    {
        root = GameObject.Find("Canvas");//保存UGUI的Canvas
    }

    public void OnBeginDrag(PointerEventData eventData)//拖拽开始
    {
        if (!systemControl.instance.heroTurn)//不是英雄回合
            return;
        onDragCard.localScale = oLocalScale;//缩放回到1倍
        isDraging = true;//正在拖拽

    }
    public void OnDrag(PointerEventData eventData)//正在拖拽
    {
        if (!systemControl.instance.heroTurn)//不是英雄回合
            return;
        Vector2 lPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(root.transform as RectTransform, Input.mousePosition, root.GetComponent<Canvas>().worldCamera, out lPos);
        // Converts the mouse position to Canvas-local coordinates, then subtracts the parent's
        // local position to get a position inside the hand.
        onDragCard.localPosition = new Vector3(lPos.x,lPos.y,0)-onDragCard.parent.transform.localPosition;
    }
    public void OnEndDrag(PointerEventData eventData)//拖拽结束
    {
        if (!systemControl.instance.heroTurn)//不是英雄回合
            return;
        // y is in the hand's local space, the same space as the 150 lift applied on press.
        if (onDragCard.localPosition.y<130)
        {
            handField.instance.adjustPosition();
        }
        else
		{
            discardStage.beCheckedCard = onDragCard.gameObject.GetComponent<cardInBattleUI>();
            discardStage.instance.checkCard();
        }
        isDraging = false;
    }
    public void OnPointerDown(PointerEventData eventData)//按住
    {
        // The pressed object comes from the pointer event and is the one moved for the rest of the
        // gesture.
        onDragCard = eventData.pointerEnter.transform;
        oLocalPosition = onDragCard.localPosition;
        onDragCard.localScale = 1.5f * oLocalScale;
        onDragCard.localPosition = new Vector3(onDragCard.localPosition.x,150, onDragCard.localPosition.z);//总是显示在第一个
        onDragCard.SetAsLastSibling();
    }
    public void OnPointerUp(PointerEventData eventData)//松开
    {
        onDragCard.localScale = oLocalScale;

        // Unity sends pointer-up before end-drag. After a real drag isDraging is therefore still
        // true here, and the card stays where it was dropped.
        if (!isDraging)//点按不移动
        {
            onDragCard.localPosition = oLocalPosition;
        }
        onDragCard.SetSiblingIndex(onDragCard.gameObject.GetComponent<cardDrag>().index);
    }

    
}
