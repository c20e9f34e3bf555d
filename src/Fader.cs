/*
 * Fades every Renderer under a given transform by changing the alpha of each material's _Color.
 * SetOpacity sets alpha at once. FadeIn and FadeOut return an enumerator for the caller to run as
 * a coroutine, and both go through _fadeSequence, where the sign of the duration chooses the
 * direction.
 */
using System.Collections;
using UnityEngine;

public class Fader {

  // Coroutine that will fade in or out for a given game object
  Transform _transform;
  Renderer[] _rendererObjects;
  Color[] _colors;

  public Fader(Transform transform) {
    this._transform = transform;
  }

  /// <summary>
  /// The renderers are looked up once, so renderers added under the transform later are not seen.
  /// </summary>
  void _lazyLoadingRenderers() {
    if (_rendererObjects == null) {
      _rendererObjects = _transform.GetComponentsInChildren<Renderer>();
    }
  }
  void _lazyLoadingColor() {

    // The cache keeps each color from the first fade, and later fades reuse its RGB and replace
    // only the alpha.
    if (_colors == null) {
      _colors = new Color[_rendererObjects.Length];
      for (int j = 0; j < _rendererObjects.Length; j++)
      {
        if (_rendererObjects[j].material.HasProperty("_Color")){
          _colors[j] = _rendererObjects[j].material.color;
        }
      }
    }
  }

  public void SetOpacity (float opacity){
    _lazyLoadingRenderers();
    for(int i=0; i<_rendererObjects.Length; ++i) {
      if (_rendererObjects[i].material.HasProperty("_Color")){
        Color color = _rendererObjects[i].material.color;
        color.a = opacity;
        _rendererObjects[i].material.color = color;
        if (opacity == 0) {
          _rendererObjects[i].enabled = false;
        } else {
          _rendererObjects[i].enabled = true;
        }
      }
    }
  }

  public IEnumerator FadeIn(float duration, System.Action finish_cb = null) {
    return _fadeSequence (duration, finish_cb);
  }

  public IEnumerator FadeOut(float duration, System.Action finish_cb = null) {
    return _fadeSequence (-duration, finish_cb);
  }

  float _MaxAlpha() {
    float value = 0;
    _lazyLoadingRenderers();
    foreach(var rendererObject in _rendererObjects) {
      if (rendererObject.material.HasProperty("_Color")){
        value = Mathf.Max(value,rendererObject.material.color.a);
      }
    }
    return value;
  }

  IEnumerator _fadeSequence(float fadingOutTime, System.Action finish_cb) {
    bool fadingOut = fadingOutTime < 0;
    // Speed is alpha per second: a 2 second FadeOut gives -0.5, so starting from full alpha the
    // fade takes about 2 seconds.
    float fadingOutSpeed = 1.0f / fadingOutTime;

    _lazyLoadingRenderers();
    _lazyLoadingColor();
    for(int i=0; i<_rendererObjects.Length; ++i) {
      _rendererObjects[i].enabled = true;
    }

    // Starting from the highest current alpha lets a fade continue from where a partial fade
    // stopped.
    var alphaValue = _MaxAlpha();
    // The loop runs until alpha leaves the 0 to 1 range, and the clamp below keeps the value
    // written on the last frame at 0 or 1.
    while ((alphaValue >= 0 && fadingOut) || (alphaValue <= 1 && !fadingOut)) {
      alphaValue += Time.deltaTime * fadingOutSpeed;
      for(int i=0; i<_rendererObjects.Length; ++i) {
        Color color = _colors != null ? _colors[i]:_rendererObjects[i].material.color;
        color.a = alphaValue;
        color.a = Mathf.Clamp(color.a, 0.0f, 1.0f);
        if (_rendererObjects[i].material.HasProperty("_Color")){
          _rendererObjects[i].material.SetColor("_Color", color);
        }
      }
      yield return null;
    }

    if (fadingOut) {
      for(int i=0; i<_rendererObjects.Length; ++i) {
        _rendererObjects[i].enabled = false;
      }
    }
    if (finish_cb != null) {
      finish_cb();
    }

  }

}
