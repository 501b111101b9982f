// Stand-in for the community TextSize helper for TextMesh: word-wraps the text in place so each line fits a
// width, measured the way the engine stand-in measures a TextMesh's bounds (rich-text tags take no room).
using System.Text;
using UnityEngine;

public class TextSize
{
	TextMesh textMesh;

	public TextSize(TextMesh tm)
	{
		textMesh = tm;
	}

	public float width { get { return textMesh.GetComponent<Renderer>().bounds.size.x; } }
	public float height { get { return textMesh.GetComponent<Renderer>().bounds.size.y; } }

	public void FitToWidth(float wantedWidth)
	{
		string text = textMesh.text ?? "";
		if (wantedWidth <= 0f || text.Length == 0) return;
		StringBuilder result = new StringBuilder();
		string[] lines = text.Split('\n');
		for (int l = 0; l < lines.Length; l++)
		{
			if (l > 0) result.Append('\n');
			StringBuilder line = new StringBuilder();
			foreach (string word in lines[l].Split(' '))
			{
				if (line.Length == 0) { line.Append(word); continue; }
				string tryLine = line + " " + word;
				if (textMesh.LineWidth(tryLine) > wantedWidth)
				{
					result.Append(line).Append('\n');
					line.Clear().Append(word);
				}
				else line.Append(' ').Append(word);
			}
			result.Append(line);
		}
		textMesh.text = result.ToString();
	}
}
