/*
 * Scrolls a UITexture's uvRect position from its starting rectangle to (moveToX, moveToY) over
 * duration seconds, keeping its size, or the opposite way while IsReverse is set. Start records
 * the rectangles, and Update drives the move with one timeCount shared by both directions that
 * only looping resets. Once the rectangle reaches its end it stays, or with loop jumps back to its
 * start and repeats.
 */
using UnityEngine;

// 贴图UV动画 Texture UV Animation
public class AnimationUITextureUV : MonoBehaviour
{
	public UITexture texture;
	public float duration = 3f;
	public float moveToX;
	public float moveToY;
    public bool loop;

    private float timeCount = 0;
    private Rect curRect;
    private Rect orgRect;
	[SerializeField] private bool isReverse = false;
    private Rect targetRect;

	public bool IsReverse
	{
		get
		{
			return isReverse;
		}

        set
		{
			// When the direction changes, the texture is put on the rectangle where the old
			// direction starts, which is where the new one ends; timeCount is kept.
			if (value != isReverse)
			{
				if (texture != null)
				{
					if (isReverse)
					{
                        texture.uvRect = targetRect;
					}
					else
					{
						texture.uvRect = orgRect;
					}
				}

				isReverse = value;
			}
		}
	}

	void Start ()
	{
	    if (texture == null)
	    {
	        texture = GetComponent<UITexture>();
	    }

	    orgRect = texture.uvRect;

	    curRect = new Rect();
        curRect.height = orgRect.height;
        curRect.width = orgRect.width;

	    this.targetRect = new Rect(moveToX, moveToY, orgRect.width, orgRect.height);
	}
	
	void Update () 
    { 
		if(texture == null)
		{
			return;
		}

        if (isReverse == false)
        {
            if (texture.uvRect.x != this.targetRect.x || texture.uvRect.y != this.targetRect.y)
            {
                if (timeCount < duration)
                {
                    timeCount += Time.deltaTime;
                    // Mathf.Lerp clamps its fraction to 0..1; example: x from 0 to 1 over 3 s is
                    // 0.5 at 1.5 s.
                    curRect.x = (Mathf.Lerp(orgRect.x, targetRect.x, timeCount / duration));
                    curRect.y = (Mathf.Lerp(orgRect.y, targetRect.y, timeCount / duration));
                    texture.uvRect = curRect;
                }
                else
                {
                    // Once time has run out the rectangle is snapped to target, which ends the
                    // move on the next frame.
                    texture.uvRect = targetRect;
                }

            }
            else
            {
                if (loop)
                {
                    timeCount = 0;
                    texture.uvRect = orgRect;
                }
            }
        }
        else
        {
            if (texture.uvRect.x != this.orgRect.x || texture.uvRect.y != this.orgRect.y)
            {
                if (timeCount < duration)
                {
                    timeCount += Time.deltaTime;
                    curRect.x = (Mathf.Lerp(targetRect.x, orgRect.x, timeCount / duration));
                    curRect.y = (Mathf.Lerp(targetRect.y, orgRect.y, timeCount / duration));
                    texture.uvRect = curRect;
                }
                else
                {
                    texture.uvRect = orgRect;
                }

            }
            else
            {
                if (loop)
                {
                    timeCount = 0;
                    texture.uvRect = targetRect;
                }
            }
        }
    }
}
