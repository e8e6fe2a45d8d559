/*
 * Redirects the attached camera's rendering into _myTargetTexture. Before each render it makes
 * that texture the active target and clears it, using the camera's clear flags and background
 * colour.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RenderTextureCamera : MonoBehaviour
{
    public RenderTexture _myTargetTexture;
    private Camera _camera;
    public Camera TheCamera
    {
        get { return _camera; }
    }

    void Awake()
    {
        _camera = GetComponent<Camera>();

    }

    void OnPreRender()
    {
        UnityEngine.Graphics.SetRenderTarget(_myTargetTexture);
        bool shouldClearColor = _camera.clearFlags == CameraClearFlags.Color;
        bool shouldClearDepth = _camera.clearFlags != CameraClearFlags.Nothing;
        GL.Clear(shouldClearDepth, shouldClearColor, _camera.backgroundColor);
    }
}
