/*
 * Writes _value into a named float property of this renderer's material every frame. The property
 * name is turned into an ID once, in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class ShaderFloatAnimator : MonoBehaviour
{
    public string _shaderVariable;
    public float _value;
    
    private Material _material;

    int _shaderVariableId;

    void Start()
    {
        Renderer renderer = GetComponent<Renderer>();
        // Reading .material gives this renderer its own material instance, so shared users are
        // unaffected.
        _material = renderer.material;

        _shaderVariableId = Shader.PropertyToID(_shaderVariable);
    }
    
    void Update()
    {
        _material.SetFloat(_shaderVariableId, _value);
    }
}
