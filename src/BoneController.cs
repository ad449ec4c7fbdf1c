using UnityEngine;

/// <summary>
/// CG画面、体をマウスに合わせて回転させるクラス
/// </summary>
public class BoneController : MonoBehaviour
{
    [SerializeField]
    private float mag_ = 6f;// 回転方向を決めるため（左右上下正反対）
    [SerializeField]
    private float rotateX_ = 20f;// 上下最大角度
    [SerializeField]
    private float rotateY_ = 10f;// 左右最大角度
    [SerializeField]
    private float rotateZ_ = 5f;// 傾き最大角度

    [SerializeField]
    private GameObject neck_;
    // Xの追加する値（下の向き防止のため）
    [SerializeField]
    private float addX_;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // マウスの座標を変換する処理
        int x = Screen.width;
        int y = Screen.height;

        Vector3 mousePos = Input.mousePosition;
        // Divides by width, doubles and subtracts 1, so x runs from -1 at the left edge to 1 at
        // the right (and y from -1 at the bottom to 1 at the top).
        mousePos.x = mousePos.x / x;
        mousePos.x *= 2;
        mousePos.x = mousePos.x - 1;
        mousePos.y = mousePos.y / y;
        mousePos.y *= 2;
        mousePos.y = mousePos.y - 1;

        // マウスの位置に基づいてオブジェクトの回転量を更新
        float ex = addX_ + (Mathf.Abs(mag_ * - mousePos.y) <= rotateX_ ? mag_ * - mousePos.y : rotateX_ * -(Mathf.Sign(mousePos.y)));
        float ey = Mathf.Abs(mag_ * -mousePos.x) <= rotateY_ ? mag_ * -mousePos.x : rotateY_ * -Mathf.Sign(mousePos.x);
        float ez = Mathf.Abs(mag_ / 2 * mousePos.x) <= rotateZ_ ? mag_ / 2 * mousePos.x : rotateZ_ * Mathf.Sign(mousePos.x);
        // Sets world rotation, so any parent rotation is replaced rather than added to.
        neck_.transform.rotation = Quaternion.Euler(ex,ey,ez);
    }
}
