/*
 * Extension methods that change one part of a Transform's position, rotation or scale, of a
 * Rigidbody's velocity, or of the alpha of a Text, Image or Material color. Each method reads the
 * current vector or color, replaces or offsets one component, and assigns the whole value back.
 * The write-back is needed because these Unity properties return struct copies, so editing the
 * copy alone changes nothing. The methods share no state.
 */
using UnityEngine;
using UnityEngine.UI;


public static class DateSetting
{
    #region 修改transform的坐标
    /// <summary>
    /// 增加LocalPosition的Y
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="y"></param>
    public static void AddLocalPositionY(this Transform transform, float y)
    {
        // Adds to Y instead of replacing it: a local position of (1, 2, 3) with y = 0.5 becomes
        // (1, 2.5, 3).
        Vector3 v = new Vector3(transform.localPosition.x, transform.localPosition.y+ y, transform.localPosition.z);
        transform.localPosition = v;
    }

    /// <summary>
    /// 修改LocalPosition的X
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="x"></param>
    public static void SetLocalPositionX(this Transform transform, float x)
    {
        // localPosition is relative to the parent, so the same x puts children of different
        // parents at different world spots.
        Vector3 v = transform.localPosition;
        v.x = x;
        transform.localPosition = v;
    }

    /// <summary>
    /// 修改LocalPosition的Y
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="y"></param>
    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 v = transform.localPosition;
        v.y = y;
        transform.localPosition = v;
    }

    /// <summary>
    /// 修改LocalPosition的Z
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="z"></param>
    public static void SetLocalPositionZ(this Transform transform, float z)
    {
        Vector3 v = transform.localPosition;
        v.z = z;
        transform.localPosition = v;
    }

    /// <summary>
    /// 修改Position的X
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="x"></param>
    public static void SetPositionX(this Transform transform, float x)
    {
        // Works in world space: with an unrotated, unscaled parent at world x = 5, SetPositionX(0)
        // leaves the child at local x = -5.
        Vector3 v = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = v;
    }

    /// <summary>
    /// 修改Position的Y
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="y"></param>
    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 v = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = v;
    }

    /// <summary>
    /// 修改Position的Z
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="z"></param>
    public static void SetPositionZ(this Transform transform, float z)
    {
        Vector3 v = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = v;
    }

    #endregion

    #region 修改transform的角度
    /// <summary>
    /// The untouched axes are read back from localEulerAngles, which Unity derives from the stored
    /// rotation. An angle set earlier as -30 can therefore come back as 330; the rotation it gives
    /// is the same.
    /// </summary>
    public static void SetLocalEulerAnglesX(this Transform transform, float x)
    {
        Vector3 v = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
        transform.localEulerAngles = v;
    }

    public static void SetLocalEulerAnglesY(this Transform transform, float y)
    {
        Vector3 v = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
        transform.localEulerAngles = v;
    }

    public static void SetLocalEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 v = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
        transform.localEulerAngles = v;
    }


    /// <summary>
    /// World-space form of the angle setters. The other two angles come from the combined rotation
    /// of this object and its parents, and setting one axis can change how the others read back.
    /// </summary>
    public static void SetEulerAnglesX(this Transform transform, float x)
    {
        Vector3 v = new Vector3(x, transform.eulerAngles.y, transform.eulerAngles.z);
        transform.eulerAngles = v;
    }

    public static void SetEulerAnglesY(this Transform transform, float y)
    {
        Vector3 v = new Vector3(transform.eulerAngles.x, y, transform.eulerAngles.z);
        transform.eulerAngles = v;
    }

    public static void SetEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 v = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
        transform.eulerAngles = v;
    }
    #endregion

    #region 修改transform的缩放
    /// <summary>
    /// Only local scale has setters here, because Transform exposes world scale (lossyScale) as
    /// read-only.
    /// </summary>
    public static void SetLocalScaleX(this Transform transform, float x)
    {
        Vector3 v = new Vector3(x, transform.localScale.y, transform.localScale.z);
        transform.localScale = v;
    }

    public static void SetLocalScaleY(this Transform transform, float y)
    {
        Vector3 v = new Vector3(transform.localScale.x, y, transform.localScale.z);
        transform.localScale = v;
    }

    public static void SetLocalScaleZ(this Transform transform, float z)
    {
        Vector3 v = new Vector3(transform.localScale.x, transform.localScale.y, z);
        transform.localScale = v;
    }
    #endregion

    #region 修改rigidbody的速度
    /// <summary>
    /// 修改velocity的X
    /// </summary>
    /// <param name="rigidbody"></param>
    /// <param name="x"></param>
    public static void SetVelocityX(this Rigidbody rigidbody,float x)
    {
        // Overrides what physics computed for one axis and keeps the other two. For example,
        // SetVelocityY(0) stops vertical motion but keeps horizontal drift.
        Vector3 v = new Vector3(x, rigidbody.velocity.y, rigidbody.velocity.z);
        rigidbody.velocity = v;
    }

    /// <summary>
    /// 修改velocity的Y
    /// </summary>
    /// <param name="rigidbody"></param>
    /// <param name="y"></param>
    public static void SetVelocityY(this Rigidbody rigidbody, float y)
    {
        Vector3 v = new Vector3(rigidbody.velocity.x, y, rigidbody.velocity.z);
        rigidbody.velocity = v;
    }

    /// <summary>
    /// 修改velocity的Z
    /// </summary>
    /// <param name="rigidbody"></param>
    /// <param name="z"></param>
    public static void SetVelocityZ(this Rigidbody rigidbody, float z)
    {
        Vector3 v = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, z);
        rigidbody.velocity = v;
    }

    /// <summary>
    /// 增加velocity的X
    /// </summary>
    /// <param name="rigidbody"></param>
    /// <param name="x"></param>
    public static void AddVelocityX(this Rigidbody rigidbody, float x)
    {
        // Changes velocity directly, so the effect does not depend on the body's mass, unlike
        // adding a force.
        Vector3 v = new Vector3(rigidbody.velocity.x + x, rigidbody.velocity.y, rigidbody.velocity.z);
        rigidbody.velocity = v;
    }

    /// <summary>
    /// 增加velocity的Y
    /// </summary>
    /// <param name="rigidbody"></param>
    /// <param name="y"></param>
    public static void AddVelocityY(this Rigidbody rigidbody, float y)
    {
        Vector3 v = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y + y, rigidbody.velocity.z);
        rigidbody.velocity = v;
    }

    /// <summary>
    /// 增加velocity的Z
    /// </summary>
    /// <param name="rigidbody"></param>
    /// <param name="z"></param>
    public static void AddVelocityZ(this Rigidbody rigidbody, float z)
    {
        Vector3 v = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, rigidbody.velocity.z + z);
        rigidbody.velocity = v;
    }
    #endregion

    #region 修改Text的颜色
    public static void SetTextA(this Text text, float a)
    {
        // Alpha is on Unity's 0 to 1 scale, where 0 is fully transparent and 1 is opaque; r, g and
        // b are kept.
        Color c = new Color(text.color.r, text.color.g, text.color.b, a);
        text.color = c;
    }
    #endregion

    #region 修改Image的颜色
    public static void SetImageA(this Image image, float a)
    {
        // SceneManager's transition fade drives the ForbidClick overlay through this method on
        // every tween update.
        Color c = new Color(image.color.r, image.color.g, image.color.b, a);
        image.color = c;
    }
    #endregion

    #region 修改Matrial的颜色
    public static void SetColorA(this Material matrial, float a)
    {
        // Changes the Material object passed in, so every renderer using that same object shows
        // the new alpha.
        Color c = new Color(matrial.color.r, matrial.color.g, matrial.color.b, a);
        matrial.color = c;
    }
    #endregion
}
