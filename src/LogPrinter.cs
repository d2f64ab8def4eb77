/*
 * Mirrors each Unity log message into a text label, newest first and numbered. It subscribes to
 * logMessageReceived on enable and unsubscribes on disable. The queue holds the last logLineLength
 * lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class LogPrinter : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI logText;
    [SerializeField] private int logLineLength;

	private int lineCounter = 0;
	Queue<string> lines;

	private void OnEnable()
	{
		lines = new Queue<string>();
		lineCounter = 0;
		Application.logMessageReceived += LogCallback;
		Debug.Log("UI printing start..");
	}

	private void OnDisable()
	{
		Application.logMessageReceived -= LogCallback;
	}

	private void LogCallback(string logString, string stackTrace, LogType type)
	{
        lineCounter++;

		// Counts below 10 get a leading zero, for example 03.
		if(lineCounter < 10)
		{
			logString = "0" + lineCounter.ToString() + " " + logString;
		}
        else
        {
            logString = lineCounter.ToString() + " " + logString;
        }

        // Once more than logLineLength messages have arrived, the oldest line is dropped before
        // each new one is added.
        if (lineCounter > logLineLength)
        {
            lines.Dequeue();
        }

        lines.Enqueue(logString);
        string text = "";
        foreach (string line in lines.Reverse())
        {
            text += line + "\r\n";
        }

        logText.SetText(text);
	}
}
