/*
 * Lets the player scratch frost off a full-screen GUI texture with the mouse. Start snapshots the
 * pixels into a working copy and an original, and Show restores the original and reveals the
 * texture. Each drag step is scaled into texel space, and DrawAlphaLine clears a disc at both ends
 * plus the rectangle between them in the working copy. Those edits widen a dirty rectangle that
 * Update uploads once per frame. Two audio sources layer a scratch sound whose pitch follows drag
 * speed and whose volume decays after the last stroke that removed frost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FrostTextureBehaviour : MonoBehaviour
{
    /// <summary>
    /// Working copy of the pixels that strokes edit; only the dirty block is pushed back to
    /// _texture.
    /// </summary>
    Texture2D _texture = null;
    Color[] _textureColor = null;
    /// <summary>
    /// Snapshot used by ResetTexture; GetPixels returns a new array on each call, so it is separate
    /// from _textureColor.
    /// </summary>
    Color[] _textureOriginal = null;
    /// <summary>
    /// Texture size over screen size, mapping mouse pixels to texels: a 512-wide texture on a
    /// 1024-wide screen gives 0.5, so mouse x 300 hits texel 150.
    /// </summary>
    float _texHoriRatio = 0;
    float _texVertRatio = 0;
    bool _isShown = false;
    bool _firstMouseDown = true;
    Vector3 _lastTouchPoint = Vector3.zero;
    float _timeTillNextTextureChangeCheck = 0.25f;
    System.Random rnd = new System.Random();
    /// <summary>
    /// Dirty rectangle bounds, held at the extremes when empty so the first Min or Max adopts the
    /// touched pixel.
    /// </summary>
    int _minXTexBlock = int.MaxValue;
    int _maxXTexBlock = int.MinValue;
    int _minYTexBlock = int.MaxValue;
    int _maxYTexBlock = int.MinValue;
    float _scratchRadius = 13.0f;
    public AudioSource scratch_Start_01;
    public AudioSource scratch_Start_02;
    /// <summary>
    /// A line that clears frost sets _scratchSoundTimeLeft to this value; volume is time left
    /// divided by it, so 0.075 s later the sounds play at half volume.
    /// </summary>
    float _scratchSoundTimeout = 0.15f;
    bool _play_ScratchSound = false;
    bool _textureChanged = false;
    int _scratchTimeout = 0;
    float _scratchSoundTimeLeft = 0.0f;
    float _scratch_Play_Delay = 0.5f;
    /// <summary>
    /// Counts down while the first sound plays, so the second joins _scratch_Play_Delay later.
    /// </summary>
    float _scratch_Play_Status = 0.5f;


    public void Show()
    {
        _isShown = true;
        ResetTexture();
        this.guiTexture.enabled = true;
        scratch_Start_01.Play();
    }

    public void Hide()
    {
        _isShown = false;
        this.guiTexture.enabled = false;
        scratch_Start_01.Stop();
    }

    void Start()
    {
        _texture = this.guiTexture.texture as Texture2D;
        _textureColor = _texture.GetPixels();
        _textureOriginal = _texture.GetPixels();
        _texHoriRatio = (float)_texture.width / Screen.width;
        _texVertRatio = (float)_texture.height / Screen.height;
        Hide();
    }

    public void ResetTexture()
    {
        for (int i = 0; i < _textureOriginal.Length; i++)
        {
            _textureColor[i] = _textureOriginal[i];
        }
        _texture.SetPixels(_textureOriginal);
        _texture.Apply();
    }

    /// <summary>
    /// Gathers the block row by row from the working copy (index x + y * width) and uploads it;
    /// Apply(false) skips rebuilding mipmaps. The block must lie inside the texture.
    /// </summary>
    void ApplyTextureUpdate(int x, int y, int width, int height)
    {
        Color[] pixels = new Color[width * height];
        int index = 0;
        for (int tmpY = y; tmpY < y + height; tmpY++)
        {
            for (int tmpX = x; tmpX < x + width; tmpX++)
            {
                pixels[index++] = _textureColor[tmpX + tmpY * _texture.width];
            }
        }
        _texture.SetPixels(x, y, width, height, pixels);
        _texture.Apply(false);
    }

    private void OnGUI()
    {
    }

    void Update()
    {
        // The timer drops only while the first sound plays. At zero the second sound starts, and
        // when the first stops, the second stops and the timer goes back to 0.5 s.
        if (scratch_Start_01.isPlaying)
            _scratch_Play_Status -= Time.deltaTime;
        if (scratch_Start_01.isPlaying && !scratch_Start_02.isPlaying && _scratch_Play_Status <= 0)
        {
            scratch_Start_02.Play();
        }
        else if (!scratch_Start_01.isPlaying && scratch_Start_02.isPlaying)
        {
            scratch_Start_02.Stop();
            _scratch_Play_Status = _scratch_Play_Delay;
        }
        if (_isShown == false)
            return;
        // Measured in screen pixels against the stroke's last drawn point.
        float diff = Vector3.Distance(Input.mousePosition, _lastTouchPoint);

        if (Input.GetMouseButton(0))
        {
            // A new press starts the stroke at the cursor with zero distance, so no line joins it
            // to where the last stroke ended.
            if (_firstMouseDown == true)
            {
                _firstMouseDown = false;
                _lastTouchPoint = Input.mousePosition;
                diff = 0.0f;
            }

            if (diff > 1.5f)
            {
                // Both points are scaled into texel space; z is 1 so that DrawAlphaLine's cross
                // product yields a vector perpendicular to the stroke.
                if (DrawAlphaLine(new Vector3(Input.mousePosition.x * _texHoriRatio, Input.mousePosition.y * _texVertRatio, 1), new Vector3(_lastTouchPoint.x * _texHoriRatio, _lastTouchPoint.y * _texVertRatio, 1), _scratchRadius))
                    _scratchSoundTimeLeft = _scratchSoundTimeout;
                // The stroke's last point moves only with a drawn line, so a slow drag still adds up.
                _lastTouchPoint = Input.mousePosition;
            }

            // Target pitch is 0.7 plus 0.6 per 40 screen pixels of distance (40 gives 1.3), and
            // the pitch moves halfway there each frame.
            scratch_Start_01.pitch = Mathf.Lerp(scratch_Start_01.pitch, 0.7f + (0.6f * diff / 40.0f), 0.5f);
            if (diff > 0.001f)
            {
                _scratchTimeout = _scratchTimeout + 1;
                _scratchTimeout = System.Math.Min(_scratchTimeout, 10);
            }
            else if (diff < 0.001f)
            {
                _scratchTimeout = _scratchTimeout - 1;
                _scratchTimeout = System.Math.Max(_scratchTimeout, 0);
            }
        }
        else
        {
            _firstMouseDown = true;
        }

        // Full volume only in the frame where a line just cleared frost; after that it falls
        // linearly with elapsed time.
        if (_scratchSoundTimeLeft >= _scratchSoundTimeout)
        {
            scratch_Start_01.volume = 1.0f;
            scratch_Start_02.volume = 1.0f;
        }
        else
        {
            scratch_Start_01.volume = _scratchSoundTimeLeft / _scratchSoundTimeout;
            scratch_Start_02.volume = _scratchSoundTimeLeft / _scratchSoundTimeout;
        }
        _scratchSoundTimeLeft -= Time.deltaTime;

        _timeTillNextTextureChangeCheck = 0.25f;
        if (_textureChanged == true)
        {
            _textureChanged = false;
            // Uploads the union of all pixels touched this frame in one call, then empties the
            // bounds; touches at (5,7) and (9,12) upload x 5, y 7, 5 wide, 6 high.
            ApplyTextureUpdate(_minXTexBlock, _minYTexBlock, _maxXTexBlock - _minXTexBlock + 1, _maxYTexBlock - _minYTexBlock + 1);
            _minXTexBlock = int.MaxValue;
            _minYTexBlock = int.MaxValue;
            _maxXTexBlock = int.MinValue;
            _maxYTexBlock = int.MinValue;
        }
    }

    private bool DrawAlphaLine(Vector3 from, Vector3 to, float radius)
    {
        bool changedPixel = false;
        // With both z at 1, the cross product's x and y are (from.y - to.y, to.x - from.x),
        // perpendicular to the stroke; from (0,0) to (10,0) it gives (0,10), scaled to (0,13) for
        // radius 13.
        Vector3 direction = Vector3.Cross(from, to);
        direction.z = 0;
        direction = Vector3.Normalize(direction);
        direction *= radius;
        Vector3 startFromPoint = new Vector3((float)Math.Round(from.x), (float)Math.Round(from.y), (float)Math.Round(from.z));
        Vector3 startToPoint = new Vector3((float)Math.Round(to.x), (float)Math.Round(to.y), (float)Math.Round(to.z));
        // Round brushes at both ends give the stroke rounded caps; either one clearing frost makes
        // the result true.
        if (this.PerformFilter((int)startFromPoint.x, (int)startFromPoint.y, _texture.width, _texture.height, radius) && !changedPixel)
            changedPixel = true;
        if (this.PerformFilter((int)startToPoint.x, (int)startToPoint.y, _texture.width, _texture.height, radius) && !changedPixel)
            changedPixel = true;
        // Define all possible points
        Vector3 perpendicularUpLeft = startFromPoint + direction;
        RoundVector(ref perpendicularUpLeft);
        Vector3 perpendicularDownLeft = startFromPoint - direction;
        RoundVector(ref perpendicularDownLeft);
        Vector3 perpendicularUpRight = startToPoint + direction;
        RoundVector(ref perpendicularUpRight);
        Vector3 perpendicularDownRight = startToPoint - direction;
        RoundVector(ref perpendicularDownRight);

        // For each texel row, the smallest and largest x on the rectangle's outline, filled in by
        // the four edge walks below.
        Dictionary<int, int> leftSide = new Dictionary<int, int>();
        Dictionary<int, int> rightSide = new Dictionary<int, int>();

        int yStart = int.MaxValue;
        int yEnd = int.MinValue;

        GetLinePoints(perpendicularUpLeft, perpendicularDownLeft, ref leftSide, ref rightSide, ref yStart, ref yEnd);
        GetLinePoints(perpendicularDownLeft, perpendicularDownRight, ref leftSide, ref rightSide, ref yStart, ref yEnd);
        GetLinePoints(perpendicularUpRight, perpendicularDownRight, ref leftSide, ref rightSide, ref yStart, ref yEnd);
        GetLinePoints(perpendicularUpLeft, perpendicularUpRight, ref leftSide, ref rightSide, ref yStart, ref yEnd);
        // Half-open fill: rows yStart to yEnd - 1 and, within each row, columns left to right - 1
        // are cleared with fadeOut 0.
        for (int actPos = yStart; actPos < yEnd; actPos++)
        {
            for (int horiPos = leftSide[actPos]; horiPos < rightSide[actPos]; horiPos++)
            {
                if (ChangePixel(horiPos, actPos, _texture.width, _texture.height, 0.0f))
                {
                    if (!changedPixel)
                        changedPixel = true;
                }
            }
        }
        return changedPixel;
    }

    class LinePairs
    {
        private float x1 = 0.0f;
        private float x2 = 0.0f;
    };

    private void RoundVector(ref Vector3 vec)
    {
        vec.x = Mathf.Round(vec.x);
        vec.y = Mathf.Round(vec.y);
        vec.z = Mathf.Round(vec.z);
    }

    /// <summary>
    /// Orders the ends by y and walks the edge one row at a time, interpolating x and widening that
    /// row's left minimum and right maximum. A horizontal edge only records its two ends and leaves
    /// yStart and yEnd alone.
    /// </summary>
    private void GetLinePoints(Vector3 from, Vector3 to, ref Dictionary<int, int> leftSide, ref Dictionary<int, int> rightSide, ref int yStart, ref int yEnd)
    {
        Vector3 startPoint = from.y < to.y ? from : to;
        Vector3 endPoint = startPoint == from ? to : from;
        // The direction points from end to start, but the x-per-y ratio is the same either way;
        // for (0,0) to (4,8) it is 0.5, so row 2 gets x 1.
        Vector3 direction = Vector3.Normalize(startPoint - endPoint);
        bool isHorizontal = direction.y == 0;

        if (isHorizontal)
        {
            int startXPosLeft = (int)Math.Round(startPoint.x);
            int startYPosLeft = (int)Math.Round(startPoint.y);
            int endXPosRight = (int)Math.Round(endPoint.x);
            int endYPosRight = (int)Math.Round(endPoint.y);

            if (leftSide.ContainsKey(startYPosLeft))
            {
                if (leftSide[startYPosLeft] > startXPosLeft)
                    leftSide[startYPosLeft] = startXPosLeft;
            }
            else
                leftSide.Add(startYPosLeft, startXPosLeft);
            if (rightSide.ContainsKey(endYPosRight))
            {
                if (rightSide[endYPosRight] < endXPosRight)
                    rightSide[endYPosRight] = endXPosRight;
            }
            else
                rightSide.Add(endYPosRight, endXPosRight);
        }
        else
        {
            float gradientXPerY = isHorizontal ? 0.0f : direction.x / direction.y;
            for (float yPos = startPoint.y; yPos <= endPoint.y; yPos++)
            {
                int xPos = (int)Math.Round((yPos - startPoint.y) * gradientXPerY + startPoint.x);
                int intYPos = (int)Math.Round(yPos);
                if (leftSide.ContainsKey(intYPos))
                {
                    if (leftSide[intYPos] > xPos)
                        leftSide[intYPos] = xPos;
                }
                else
                    leftSide.Add(intYPos, xPos);
                if (rightSide.ContainsKey(intYPos))
                {
                    if (rightSide[intYPos] < xPos)
                        rightSide[intYPos] = xPos;
                }
                else
                    rightSide.Add(intYPos, xPos);

                yStart = System.Math.Min(yStart, intYPos);
                yEnd = System.Math.Max(yEnd, intYPos);
            }
        }
    }

    /// <summary>
    /// Visits the square from x - r to x + r - 1 and clears texels closer than r to the centre with
    /// a hard edge. With r = 13, offset (5,11) is 12.08 away and is cleared, while offset (5,12) is
    /// 13 away and is kept.
    /// </summary>
    private bool PerformFilter(int x, int y, int width, int height, float radius)
    {
        bool changedPixel = false;
        int intRadius = (int)radius;
        for (int _y = y - intRadius; _y < y + intRadius; _y++)
        {
            for (int _x = x - intRadius; _x < x + intRadius; _x++)
            {
                float xWithinRadius = Mathf.Abs(x - _x);
                float yWithinRadius = Mathf.Abs(y - _y);
                float totalWithinRadius = Mathf.Sqrt(xWithinRadius * xWithinRadius + yWithinRadius * yWithinRadius);
                float fadeOut = totalWithinRadius / intRadius;
                fadeOut = fadeOut < 1.0f ? 0.0f : 1.0f;

                if (ChangePixel(_x, _y, width, height, fadeOut) && !changedPixel)
                    changedPixel = true;
            }
        }
        return changedPixel;
    }

    private bool ChangePixel(int x, int y, int width, int height, float fadeOut)
    {
        bool changedPixel = false;
        // Coordinates outside the texture are ignored, so brushes may overhang the edges.
        if (x >= 0 && x < width && y >= 0 && y < height)
        {
            float alpha = _textureColor[x + y * width].a;
            // Reports whether this change took frost off the pixel.
            changedPixel = alpha != 0 && fadeOut < 1.0f;
            // Alpha is scaled by fadeOut. Even a pixel left at fadeOut 1 widens the dirty
            // rectangle and marks the texture changed, so the whole brush square is uploaded
            // again.
            _textureColor[x + y * width].a = Mathf.Clamp(alpha * fadeOut, 0.0f, 1.0f);
            _minXTexBlock = System.Math.Min(_minXTexBlock, x);
            _maxXTexBlock = System.Math.Max(_maxXTexBlock, x);
            _minYTexBlock = System.Math.Min(_minYTexBlock, y);
            _maxYTexBlock = System.Math.Max(_maxYTexBlock, y);
            _textureChanged = true;
        }
        return changedPixel;
    }
}
