/*
 * Fits a TextMesh's text into a frame of frameWidth by frameHeight. In multi-line mode SetText
 * word-wraps to frameWidth, then shrinks the font one step at a time until the rendered height
 * fits. In one-line mode it only shrinks until the width fits. Widths are measured by writing each
 * candidate into the TextMesh and reading its renderer bounds, so measuring overwrites the mesh
 * text and the wrapped result is written last.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer), typeof(TextMesh))]
public class TextController : MonoBehaviour
{
  public bool				      oneLiner;

  private TextMesh		      textMesh;
  private Renderer		      textRenderer;
  [Range(0, 300)]	  	public int			    maxTextSize = 80;
  [Range(0.5f, 20)]	  public float		    frameWidth = 3;
  [Range(0, 20)]	    public float		    frameHeight = 1;
  public TextAlignment	alignment = TextAlignment.Center;

  private char[]			  separators = new char[3] { ' ', '\n', '\t' };
  private string			  m_wrappedText = string.Empty;

  public string text
  {
    get { return textMesh.text; }
    set
    {
      if(textMesh == null)
        textMesh = GetComponent<TextMesh>();
      // Setting text restarts from maxTextSize, whereas Refresh keeps the current size and so can
      // only shrink further.
      textMesh.fontSize = maxTextSize;
      textMesh.text = value;

      SetText();
    }
  }

  void Awake()
  {
    SetUp();
  }

  void SetUp()
  {
    if(textMesh == null)
      textMesh = GetComponent<TextMesh>();

    textMesh.characterSize = 0.1f;
    textMesh.alignment = alignment;

    // A frame height of 0 or less turns one-line mode on by setting the field itself, so it stays
    // on.
    if(frameHeight <= 0)
      oneLiner = true;

    if(oneLiner)
    {
      switch(alignment)
      {
        case TextAlignment.Left	: textMesh.anchor = TextAnchor.MiddleLeft; break;
        case TextAlignment.Center	: textMesh.anchor = TextAnchor.MiddleCenter; break;
        case TextAlignment.Right	: textMesh.anchor = TextAnchor.MiddleRight; break;
      }
    }
    else
    {
      // Multi-line text hangs from the top edge, matching the gizmo frame that extends frameHeight
      // downward from the position.
      switch(alignment)
      {
        case TextAlignment.Left:      textMesh.anchor = TextAnchor.UpperLeft; break;
        case TextAlignment.Center:    textMesh.anchor = TextAnchor.UpperCenter; break;
        case TextAlignment.Right:     textMesh.anchor = TextAnchor.UpperRight; break;
      }
    }

    textRenderer = GetComponent<MeshRenderer>();

    textRenderer.castShadows = false;
    textRenderer.receiveShadows = false;
  }

  void Start()
  {
    textMesh.fontSize = maxTextSize;

    SetText();
  }

  public void Refresh()
  {
    SetText();
  }

  /// <summary>
  /// Each shrink step calls itself again; a long text at a large maxTextSize recurses once per font
  /// size step, down to size 1.
  /// </summary>
  private void SetText()
  {
    if(frameWidth <= 0)
    {
      Debug.LogWarning("framewidth is to small for " + gameObject.name);
      return;
    }

    if(!oneLiner)
    {
      float totalWordWidth = 0;
      m_wrappedText = string.Empty;
      string tempString = string.Empty;
      // Splitting on these separators also breaks at newlines added by an earlier pass, so a
      // shrink rerun rewraps the original words.
      string[] words = textMesh.text.Split(separators);

      for(int i = 0; i < words.Length; ++i)
      {
        string word = words[i].Trim();

        if(i == 0)
        {
          tempString = word;
          totalWordWidth = GetWordWidth(word);
        }
        else if(totalWordWidth + GetWordWidth(word) + GetSpaceWidth() <= frameWidth)
        {
          // A line whose width so far is 0 gets no leading space.
          if(totalWordWidth > 0)
          {
            tempString += ' ';
            totalWordWidth += GetSpaceWidth();
          }

          tempString += word;
          totalWordWidth += GetWordWidth(word);
        }
        else
        {
          if(m_wrappedText.Length > 0)
          {
            m_wrappedText += '\n';
          }
          m_wrappedText += tempString;
          tempString = word;
          totalWordWidth = GetWordWidth(word);
        }
      }

      // The last line is appended here, because the loop writes a line only when the next word
      // overflows.
      if(totalWordWidth > 0)
      {
        if(m_wrappedText.Length > 0)
        {
          m_wrappedText += '\n';
        }
        m_wrappedText += tempString;
      }

      textMesh.text = m_wrappedText;

      // Font size stops at 1, so text that never fits is left at size 1.
      if(this.renderer.bounds.size.y > frameHeight && textMesh.fontSize > 1)
      {
        textMesh.fontSize -= 1;
        SetText();
      }
    }
    else
    {
      if(this.renderer.bounds.size.x > frameWidth && textMesh.fontSize > 1)
      {
        textMesh.fontSize -= 1;
        SetText();
      }
    }
  }

  private float GetSpaceWidth()
  {
    // The width of "a a" minus that of "aa" isolates one space at the current font size.
    textMesh.text = "a a";
    float wordSize = this.renderer.bounds.size.x;
    wordSize -= GetWordWidth("aa");
    return wordSize;
  }

  private float GetWordWidth(string word)
  {
    textMesh.text = word;
    return this.renderer.bounds.size.x;
  }

  /// <summary>
  /// In one-line mode the top and bottom edges coincide, so only the width is drawn.
  /// </summary>
  public void OnDrawGizmos()
  {
    Vector3 pos1 = this.transform.position;
    Vector3 pos2 = pos1;
    Vector3 pos3 = pos1;
    Vector3 pos4 = pos1;

    switch(alignment)
    {
      case TextAlignment.Left:
        pos2.x += frameWidth;
        pos4.x += frameWidth;
        break;
      case TextAlignment.Center:
        pos1.x -= frameWidth / 2;
        pos3.x -= frameWidth / 2;
        pos2.x += frameWidth / 2;
        pos4.x += frameWidth / 2;
        break;
      case TextAlignment.Right:
        pos1.x -= frameWidth;
        pos3.x -= frameWidth;
        break;
    }

    if(!oneLiner)
    {
      pos3.y -= frameHeight;
      pos4.y -= frameHeight;
    }


    Gizmos.color = Color.red;

    Gizmos.DrawLine(pos1, pos2);
    Gizmos.DrawLine(pos2, pos4);
    Gizmos.DrawLine(pos4, pos3);
    Gizmos.DrawLine(pos3, pos1);
  }
}
