/*
 * Creates UI images under this object, one per Resources path, and returns list indices through
 * which callers set size, position and alpha; indices count up from 0 in load order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画像リストクラス：Resourcesから画像を読み、大きさ・位置・透明度を設定する
/// </summary>
public class ImageList : MonoBehaviour
{
    // 読み込んだ画像
    private readonly List<Image> images_ = new List<Image>();

    // 画像を読み込み、その番号を返す（最初は透明）
    public int LoadImage(string path)
    {
        // The object is named after the path, so it can later be found by that name.
        Image image = new GameObject(path).AddComponent<Image>();
        image.transform.parent = transform;
        image.sprite = Resources.Load<Sprite>(path);
        // Alpha 0 keeps it hidden until SetAlpha raises it.
        image.color = new Color(1f, 1f, 1f, 0f);
        images_.Add(image);
        return images_.Count - 1;
    }

    // 大きさを設定する
    public void SetSize(int num, float width, float height)
    {
        images_[num].rectTransform.sizeDelta = new Vector2(width, height);
    }

    // 位置を設定する（画面中央が0,0）
    public void SetUnityPostion(int num, float x, float y)
    {
        images_[num].transform.localPosition = new Vector3(x, y, 0f);
    }

    // 透明度を設定する
    public void SetAlpha(int num, float alpha)
    {
        Color color = images_[num].color;
        color.a = alpha;
        images_[num].color = color;
    }

    // 読み込んだ画像の数
    public int GetMaxImageCount()
    {
        return images_.Count;
    }
}
