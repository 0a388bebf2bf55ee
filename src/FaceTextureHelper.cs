/*
 * Fades the face material's _Color from a start color to a target over one second of Update time.
 * ShowDirtyTexture sets a target and restarts the fade from the material's current color.
 * HideDirtyTexture fades to zero alpha while keeping the current RGB.
 */
using UnityEngine;

// 角色臉部貼圖的輔助類別
public class FaceTextureHelper : MonoBehaviour {

    // 控制角色髒臉的材質
    [SerializeField]
    private Renderer faceRenderer;

    // 起始顏色
    private Color startColor;
    
    // 目前顏色值
    private Color currentColor;
    
    // 目標顏色
    private Color targetColor;
    
    // 變化顏色值的時間 1 = 一秒 0.5 = 0.5秒
    private float lerp = 1;
    
    // 啟始化
    private void Start() {
        // 設定初始顏色 (0, 0, 0, 0)
        faceRenderer.material.SetColor("_Color", new Color(0f, 0f, 0f, 0f));
    }

    // 嘗試顯示髒臉
    public void ShowDirtyTexture(Color c) {
        // Read from the material at call time, so a fade interrupted midway continues from the
        // color shown now.
        startColor = faceRenderer.material.GetColor("_Color");
        
        // From the initial transparent black, the fade starts at the target's RGB with zero alpha,
        // so only opacity changes instead of passing through black.
        if (startColor == new Color(0f, 0f, 0f, 0f)) {
            startColor = c;
            startColor.a = 0;
        }
        
        // 設定目標顏色並重新開始漸變
        targetColor = c;
        lerp = 0;
    }
    
    public void HideDirtyTexture() {
        Color c = faceRenderer.material.GetColor("_Color");
        c.a = 0;
        ShowDirtyTexture(c);
    }
    
    private void Update() {
        // lerp gains deltaTime each frame, so it reaches 1 after one second, for example 0.5 at
        // half a second, and then Update stops writing the color.
        if (lerp < 1) {
            // 隨時間增加lerp的值
            lerp += Time.deltaTime;
            // clamp(夾住)lerp的數值在0到1之間
            lerp = Mathf.Clamp01(lerp);
            SetRenderColor();
        }
    }
    
    private void SetRenderColor() {
        currentColor = Color.Lerp(startColor, targetColor, lerp);
        faceRenderer.material.SetColor("_Color", currentColor);
    }

}
