/*
 * Two seconds after start, makes the volumetric line's width pulse as a sine of a counter, scaled
 * by its original width.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VolumetricLines;

public class ChangeLight : MonoBehaviour {

    VolumetricLineBehavior _lightLine;
    float _lineWidth;

    private bool is_initialized = false;
    private float counter;
    public float _freq = 0.01f;


    IEnumerator Start() {
        yield return new WaitForSeconds(2);
        _lightLine = this.GetComponent<VolumetricLineBehavior>();
        _lineWidth = _lightLine.LineWidth;
        is_initialized = true;
    }
    void FixedUpdate() {
        if(is_initialized) {
            _lightLine.LineWidth = _lineWidth * Mathf.Sin(counter);
            // At 0.01 per fixed step, one full cycle takes about 628 steps.
            counter += _freq;
        }


    }
}
