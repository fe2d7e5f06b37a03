/*
 * While enabled, subscribes CheckData to GameManager.CheckDataEvent and runs it once at once for
 * its own Type. The handler returns early for events about other data types. ShowText lazily
 * caches the attached Text component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowGameData : MonoBehaviour
{
    Text _showtext; //显示数据的Text
    Text ShowText
    {
        get
        {
            if(_showtext== null)
                _showtext = GetComponent<Text>();
            return _showtext;
        }
    }

    public GameManager.DataType Type;

    void OnEnable()
    {
        CheckData(Type);
        GameManager.CheckDataEvent += CheckData;
    }
    void OnDisable()
    {
        GameManager.CheckDataEvent -= CheckData;
    }

    void CheckData(GameManager.DataType _dt)
    {
        if (_dt != Type)
            return;
    }
}
