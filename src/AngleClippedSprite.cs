/*
 * Draws a tk2d sprite's quad as a pie slice: a triangle fan around a center point (clipCenter, in
 * UV space) that starts at startAngle and sweeps drawAngle degrees, turning the other way when
 * drawAngle is negative. Build allocates fixed MAX_VERTICES arrays, SetGeometry fills vertices,
 * UVs and indices, and the results are copied into one Mesh. The property setters normalise their
 * input and call UpdateGeometry, which reruns SetGeometry on the existing arrays. SetVertexAngles
 * caches the center and corner angles, and GetRoundLineIndex and SetOnLineVertex find where a ray
 * from the center crosses the quad's outline. A full turn skips clipping and emits the plain
 * two-triangle quad.
 */
using System;
using UnityEngine;

/// <summary>
/// 扇形表示のスプライト
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
public class AngleClippedSprite : tk2dBaseSprite
{
    /// <summary>
    /// Worst-case fan: center, start point on an edge, up to four corners, end point on an edge,
    /// giving 7.
    /// </summary>
    private const int MAX_VERTICES = 7;

    /// <summary>Whether an appropriate collider should be created.</summary>
    [SerializeField]
    protected bool _createBoxCollider = false;

    /// <summary>
    /// Round四角形の頂点インデックス定義
    ///　Left Bottom -> Right Bottom -> Right Top -> Left Top
    ///　qPositions[0] -> qPositions[1] -> qPositions[3] -> qPositions[2]
    /// </summary>
    private static int[] roundVertexIndices = new int[]{0, 1, 3, 2};

    /// <summary>
    /// Cache key for SetVertexAngles; together with clipCenterChanged it decides whether the center
    /// and corner angles are recomputed.
    /// </summary>
    private tk2dSpriteDefinition lastSprite = null;

    // すべて今回描画分の情報
    private bool clipCenterChanged = false;
    /// <summary>
    /// Set by SetVertexAngles and used as fan vertex 0 and as the origin of every edge
    /// intersection.
    /// </summary>
    private Vector3 centerPosition;
    private Vector2 centerUv;
    /// <summary>
    /// Angle of each outline corner around the center, in [0, 2π], measured with π added to Atan2.
    /// </summary>
    private float[] vertexAngles;

    /// <summary>
    /// 切り抜き中心UV座標
    /// 0-1 で内部、0-1以外で外部の座標を指示します
    /// </summary>
    [SerializeField]
    private Vector2 clipCenter = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// 描画開始角度
    /// 0-360
    /// </summary>
    [SerializeField]
    private float startAngle = 0.0f;

    /// <summary>
    /// 描画終了角度
    /// -360-360
    /// </summary>
    [SerializeField]
    private float drawAngle = 360.0f;

    ///<summary>
    	/// Mesh object that this component constructs,
    	/// and attaches to the <see cref="MeshFilter"/> attached to this gameObject.
    	///</summary>
    private Mesh mesh;

    private Vector2[] meshUvs;
    private Vector3[] meshVertices;
    private Color32[] meshColors;
    private Vector3[] meshNormals;
    /// <summary>
    /// Normals and tangents stay zero-length when the sprite definition has none (see Build), and
    /// SetGeometry then skips filling them.
    /// </summary>
    private Vector4[] meshTangents;
    private int[] meshIndices;

    /// <summary>
    /// Number of fan triangles in use; vertices 0 to numTriangles+1 are meaningful, and it is 2 for
    /// the unclipped quad.
    /// </summary>
    private int numTriangles = 1;
        
    /// <summary>
    /// 切り抜き中心UV座標
    /// 0-1 で内部、0-1以外で外部の座標を指示します
    /// </summary>
    public Vector2 clip_center{
        get { return clipCenter; }
        set { SetClipCenter(value); }
    }

    /// <summary>
    /// 描画開始角度
    /// 0-360
    /// </summary>
    public float start_angle{
        get { return startAngle; }
        set { SetStartAngle(value); }
    }

    /// <summary>
    /// 描画終了角度
    /// -360-360
    /// </summary>
    public float draw_angle{
        get { return drawAngle; }
        set { SetDrawAngle(value); }
    }

    /// <summary>
    /// Whether an appropriate collider should be created.
    /// </summary>
    public bool CreateBoxCollider
    {
        get { return _createBoxCollider; }
        set {
            // The collider is only refreshed on an actual change.
            if (_createBoxCollider != value) {
                _createBoxCollider = value;
                UpdateCollider();
            }
        }
    }

    private void Awake()
    {
        base.Awake();
        // Created before Build so that Build reuses this mesh instead of allocating one.
        mesh = new Mesh();
        mesh.hideFlags = HideFlags.DontSave;
        GetComponent<MeshFilter>().mesh = mesh;

        // Nothing is built until a collection is assigned; an out-of-range sprite id is reset to 0
        // first.
        if (Collection)
        {
            if (_spriteId < 0 || _spriteId >= Collection.Count)
                _spriteId = 0;
            Build();
        }
    }
    
    protected void OnDestroy()
    {
        // This component creates the mesh, so it destroys it as well.
        if (mesh)
        {
            Destroy(mesh);
        }
    }
    
    protected void SetColors(Color32[] dest)
    {
        if (CurrentSprite.positions.Length == 4)
        {
            // All MAX_VERTICES entries get the same color, whatever numTriangles is.
            tk2dSpriteGeomGen.SetSpriteColors( dest, 0, MAX_VERTICES, _color, collectionInst.premultipliedAlpha );
        }
    }

    protected void SetGeometry(Vector3[] vertices, Vector2[] uvs)
    {
        tk2dSpriteDefinition sprite = CurrentSprite;
        if( sprite.positions.Length == 4 )
        {
            SetVertexAngles( sprite );
            
            // Example: startAngle 0 gives 1.5π. A vertex angle a points along (-cos a, -sin a), so
            // 1.5π points straight up and the slice starts at the top. startAngle lies in [0,
            // 360), so one wrap brings minRadian back into [0, 2π).
            float minRadian = startAngle * Mathf.Deg2Rad;
            // Unity角度とは開始位置が真後ろなので、配置が変わるのを直す
            minRadian += Mathf.PI * 1.5f;
            if( Mathf.PI * 2.0f <= minRadian )
            {
                minRadian -= Mathf.PI * 2.0f;
            }
            float clipRadian = drawAngle * Mathf.Deg2Rad;
            float drawRadian = Mathf.Abs(clipRadian);
            // drawAngle is clamped to ±360, so only exactly ±360 reaches the unclipped quad
            // branch.
            if( drawRadian < (Mathf.PI * 2.0f) )
            {
                // 引数で欲しい円弧の切り取りができる
                numTriangles = 1;
                meshVertices[0] = centerPosition;
                meshUvs[0] = centerUv;
                
                int firstLineIndex = GetRoundLineIndex( minRadian );
                SetOnLineVertex( sprite, firstLineIndex, minRadian, out meshVertices[1], out meshUvs[1] );
                
                // A zero sweep collapses to one degenerate triangle whose last vertex repeats the
                // start point.
                if( float.Epsilon < drawRadian )
                {
                    float maxRadian = minRadian + clipRadian;
                    // The % keeps the sign of a negative sum, so the next line lifts it into [0,
                    // 2π).
                    maxRadian %= (Mathf.PI * 2.0f);
                    if( maxRadian < 0 ){ maxRadian += (Mathf.PI * 2.0f); }
                    if( 0.0f < clipRadian )
                    {
                        // Walks the corners forward from the corner that ends the start edge,
                        // adding each one whose forward angle from the start lies within the
                        // sweep. Example: a square with the center at (0.5, 0.5), start 0 and
                        // sweep 90. The top-left corner is 45° ahead, so it is added. The
                        // bottom-left corner is 135° ahead, so the walk stops, leaving
                        // numTriangles 2.
                        int index = firstLineIndex;
                        for( int i = 0; i < 4; ++i )
                        {
                            float angle = vertexAngles[index] - minRadian;
                            if( angle < 0.0f ){ angle += (Mathf.PI * 2.0f); }
                            if( clipRadian < angle )
                                break;
                            int setVertexIndex = numTriangles + 1;
                            meshVertices[setVertexIndex] = sprite.positions[roundVertexIndices[index]];
                            meshUvs[setVertexIndex] = sprite.uvs[roundVertexIndices[index]];
                            ++numTriangles;
                            ++index;
                            if( roundVertexIndices.Length <= index ){
                                index = 0;
                            }
                        }
                    }
                    else
                    {
                        clipRadian = Mathf.Abs(clipRadian);
                        // A backward sweep starts at the corner before the start edge, which is
                        // the start edge's other end.
                        int index = firstLineIndex-1;
                        if( index < 0 ){
                            index = roundVertexIndices.Length - 1;
                        }
                        for( int i = 0; i < 4; ++i )
                        {
                            float angle = minRadian - vertexAngles[index];
                            if( angle < 0.0f ){ angle += (Mathf.PI * 2.0f); }
                            if( clipRadian < angle )
                                break;
                            int setVertexIndex = numTriangles + 1;
                            meshVertices[setVertexIndex] = sprite.positions[roundVertexIndices[index]];
                            meshUvs[setVertexIndex] = sprite.uvs[roundVertexIndices[index]];
                            ++numTriangles;
                            --index;
                            if( index < 0 ){
                                index = roundVertexIndices.Length - 1;
                            }
                        }
                    }
                    
                    // The end point lands on the edge found for maxRadian. In the 90° example that
                    // is the left edge, so the fan becomes center, top midpoint, top-left corner,
                    // left midpoint.
                    int lastVertextIndex = numTriangles + 1;
                    int lastLineIndex = GetRoundLineIndex( maxRadian );
                    SetOnLineVertex( sprite, lastLineIndex, maxRadian, out meshVertices[lastVertextIndex], out meshUvs[lastVertextIndex] );
                }
                else
                {
                    meshVertices[2] = meshVertices[1];
                    meshUvs[2] = meshUvs[1];
                }
                
                for ( int i = 0; i < (numTriangles+2); i++ )
                {
                    // Scaling happens after the intersections are computed, because those use the
                    // unscaled sprite positions and centerPosition.
                    meshVertices[i].Scale( _scale );
                }

                tk2dSpriteGeomGen.SetSpriteVertexNormals(meshVertices, meshVertices[0], meshVertices[3], sprite.normals, sprite.tangents, meshNormals, meshTangents);
                SetClipedIndices();
            }
            else
            {
                // クリッピングする必要が無いので、普通の四角だよー
                numTriangles = 2;
                for( int i = 0; i < 4; ++i )
                {
                    meshVertices[i] = Vector3.Scale( sprite.positions[i], _scale );
                    meshUvs[i] = sprite.uvs[i];
                }
                
                if (meshNormals.Length > 0) {
                    for ( int i = 0; i < 4; ++i ) {
                        meshNormals[i] = sprite.normals[i];
                    }
                }
                if (meshTangents.Length > 0) {
                    for ( int i = 0; i < 4; ++i ) {
                        meshTangents[i] = sprite.tangents[i];
                    }
                }
                
                // Two triangles (0,3,1) and (2,3,0) in tk2d position order cover the quad.
                meshIndices = new int[ numTriangles * 3 ];
                meshIndices[ 0 ] = 0;
                meshIndices[ 1 ] = 3;
                meshIndices[ 2 ] = 1;
                meshIndices[ 3 ] = 2;
                meshIndices[ 4 ] = 3;
                meshIndices[ 5 ] = 0;
            }
        }

        // Sprites that are not a simple quad get all vertices zeroed, so nothing visible is drawn.
        if (sprite.positions.Length != 4 || sprite.complexGeometry) {
            for (int i = 0; i < vertices.Length; ++i) {
                vertices[i] = Vector3.zero;
            }
        }
    }
    
    /// <summary>
    /// Recomputes centerPosition, centerUv and vertexAngles only when the sprite definition or the
    /// clip center has changed since the last call.
    /// </summary>
    void SetVertexAngles( tk2dSpriteDefinition sprite )
    {
        // 座標が変わってなければ同じ情報のはずなので勝手に弾く
        if( sprite == lastSprite && clipCenterChanged == false ){
            return;
        }
        
        lastSprite = sprite;
        clipCenterChanged = false;

        Vector2 fixedCenter = clipCenter;
        // clipCenter y counts from the top. Lerping from positions[0] toward positions[3]
        // therefore uses 1 - y, so (0, 0) maps to the top-left. Only y is clamped here;
        // SetClipCenter clamps both axes.
        fixedCenter.y = Mathf.Clamp01(1.0f-fixedCenter.y);
        centerPosition = new Vector3(
            Mathf.Lerp( sprite.positions[0].x, sprite.positions[3].x, fixedCenter.x ),
            Mathf.Lerp( sprite.positions[0].y, sprite.positions[3].y, fixedCenter.y ),
            Mathf.Lerp( sprite.positions[0].z, sprite.positions[3].z, ((fixedCenter.x + fixedCenter.y) * 0.5f) )
            );
        centerUv = new Vector2(
            Mathf.Lerp( sprite.uvs[0].x, sprite.uvs[3].x, fixedCenter.x ),
            Mathf.Lerp( sprite.uvs[0].y, sprite.uvs[3].y, fixedCenter.y )
        );
        vertexAngles = new float[4];
        
        for( int i = 0; i < 4; i++ )
        {
            float angle = 0.0f;
            Vector3 delta = sprite.positions[roundVertexIndices[i]] - centerPosition;
            // A corner lying on the center has no direction. It borrows the direction from the
            // quad's midpoint to the center, and falls back to 0 when the center is the midpoint
            // too.
            if( float.Epsilon < delta.sqrMagnitude )
            {
                angle = Mathf.Atan2( delta.y, delta.x );
                // 0-2PIにするために足す
                angle += Mathf.PI;
            }
            else
            {
                // 中心に重なった場合は階段状に進むよー
                delta = centerPosition - (sprite.positions[0] + sprite.positions[3]) * 0.5f;
                if( float.Epsilon < delta.sqrMagnitude )
                {
                    angle = Mathf.Atan2( delta.y, delta.x );
                    angle += Mathf.PI;
                }
                else
                {
                    // 中心の真後ろに来た場合は、0度にしといたろ
                    angle = 0.0f;
                }
            }
            vertexAngles[i] = angle;
        }
    }
    
    // 角度がどの外周線を選んでいるか返す
    int GetRoundLineIndex( float radian )
    {
        // Returns the corner with the smallest non-negative forward angle from radian, which is
        // the corner that ends the edge a ray at that angle meets. Ties keep the lower index, and
        // an exact match returns that corner. In the square example, 1.5π gives corner 3
        // (top-left), so the start edge runs from top-right to top-left.
        int result = 0;
        float minDelta = (Mathf.PI * 2.0f);
        for( int i = 0; i < 4; ++i )
        {
            float delta = vertexAngles[i] - radian;
            if( delta < 0.0f ){ delta += (Mathf.PI * 2.0f); }
            if( delta < minDelta )
            {
                result = i;
                minDelta = delta;
            }
        }
        return result;
    }
    
    // 四角形の線上に居る頂点を選択するよー
    void SetOnLineVertex( tk2dSpriteDefinition sprite, int line, float radian, out Vector3 position, out Vector2 uv )
    {
        // Edge `line` runs from corner line-1 (wrapping to 3) to corner line.
        int lastIndex = line;
        int firstIndex = line - 1;
        if( firstIndex < 0 ){
            firstIndex = roundVertexIndices.Length - 1;
        }
        
        Vector3 linePos = sprite.positions[roundVertexIndices[firstIndex]];
        Vector3 lastPos = sprite.positions[roundVertexIndices[lastIndex]];
        Vector3 lineDelta = lastPos - linePos;
        // The direction here is the vertex-angle direction reversed. Only the infinite line
        // through the center matters, so the intersection is the same. The z component does not
        // affect Cross(...).z.
        Vector3 cutVec = new Vector3( Mathf.Cos( radian ), Mathf.Sin( radian ), lineDelta.z );
        float crossZ = Vector3.Cross( cutVec, lineDelta ).z;
        if( float.Epsilon < Mathf.Abs( crossZ ) )
        {
            // t is the fraction along the edge where the line through the center crosses it, and
            // the UV is interpolated by the same t. t is not clamped to [0, 1].
            float result = Vector3.Cross( cutVec, centerPosition - linePos ).z / crossZ;
            position = linePos + lineDelta * result;
            uv = Vector2.Lerp( sprite.uvs[roundVertexIndices[firstIndex]], sprite.uvs[roundVertexIndices[lastIndex]], result );
        }
        else
        {
            // When the line is parallel to the edge, the point collapses onto the center.
            position = centerPosition;
            uv = centerUv;
        }
    }
    
    void SetClipedIndices()
    {
        // Emits the fan (0, i+1, i+2); numTriangles 2 gives 0,1,2 and 0,2,3. A new array is
        // allocated on each call.
        int[] indices = new int[ numTriangles * 3 ];
        int index = 0;
        for( int i = 0; i < numTriangles; ++i )
        {
            indices[index] = 0;
            indices[index+1] = i + 1;
            indices[index+2] = i + 2;
            index += 3;
        }
        meshIndices = indices;
    }

    public override void Build()
    {
        tk2dSpriteDefinition sprite = CurrentSprite;

        // Arrays are allocated fresh on each Build. Their fixed size keeps the mesh's vertex count
        // at MAX_VERTICES, so later UpdateGeometryImpl calls can reassign triangles without
        // clearing.
        meshUvs = new Vector2[ MAX_VERTICES ];
        meshVertices = new Vector3[ MAX_VERTICES ];
        meshColors = new Color32[ MAX_VERTICES ];
        meshNormals = new Vector3[0];
        meshTangents = new Vector4[0];
        if (sprite.normals != null && sprite.normals.Length > 0) {
            meshNormals = new Vector3[ MAX_VERTICES ];
        }
        if (sprite.tangents != null && sprite.tangents.Length > 0) {
            meshTangents = new Vector4[ MAX_VERTICES ];
        }

        SetGeometry( meshVertices, meshUvs );
        SetColors( meshColors );
        
        if (mesh == null) {
            mesh = new Mesh();
            mesh.hideFlags = HideFlags.DontSave;
        }
        else {
            // Clearing drops the old triangles so the new vertex and index arrays can be assigned
            // in any size without Unity rejecting out-of-range indices.
            mesh.Clear();
        }
        
        mesh.vertices = meshVertices;
        mesh.colors32 = meshColors;
        mesh.uv = meshUvs;
        mesh.normals = meshNormals;
        mesh.tangents = meshTangents;
        // Triangles are set after vertices because Unity checks indices against the current vertex
        // count.
        mesh.triangles = meshIndices;
        mesh.RecalculateBounds();
        mesh.bounds = AdjustedMeshBounds(mesh.bounds, renderLayer);

        GetComponent<MeshFilter>().mesh = mesh;

        UpdateCollider();
        UpdateMaterial();
    }
    
    // これだとレンダリング用のUnityメソッド名と被るよー
    protected override void UpdateGeometry()
    {
        UpdateGeometryImpl();
    }
    protected override void UpdateColors()
    {
        UpdateColorsImpl ();
    }
    protected override void UpdateVertices()
    {
        // Vertex updates also regenerate the fan, since the clip shape and the vertices depend on
        // each other.
        UpdateGeometryImpl ();
    }

    protected void UpdateColorsImpl()
    {
        // Before the first Build there are no arrays to update, so a full Build runs instead.
        if (meshColors == null || meshColors.Length == 0) {
            Build();
        }
        else {
            SetColors(meshColors);
            mesh.colors32 = meshColors;
        }
    }
    
    protected void UpdateGeometryImpl()
    {
        if (meshVertices == null || meshVertices.Length == 0) {
            Build();
        }
        else {
            // Reuses the existing arrays, so vertex data from earlier frames beyond numTriangles+1
            // stays in the buffer but is not referenced by the new triangles.
            SetGeometry(meshVertices, meshUvs);
            mesh.vertices = meshVertices;
            mesh.uv = meshUvs;
            mesh.normals = meshNormals;
            mesh.tangents = meshTangents;
            mesh.triangles = meshIndices;
            mesh.RecalculateBounds();
            mesh.bounds = AdjustedMeshBounds(mesh.bounds, renderLayer);
        }
    }

    protected override void UpdateMaterial()
    {
        if (renderer.sharedMaterial != collectionInst.spriteDefinitions[spriteId].materialInst) {
            renderer.material = collectionInst.spriteDefinitions[spriteId].materialInst;
        }
    }


    protected override int GetCurrentVertexCount()
    {
        // This is the allocated length (MAX_VERTICES after Build), not the number of fan vertices
        // in use.
        return meshVertices.Length;
    }

    /// <summary>
    /// bounds の変更
    /// </summary>
    public override void ReshapeBounds(Vector3 dMin, Vector3 dMax)
    {
        // Resizes the untrimmed bounds by dMin/dMax by changing scale, and moves the transform so
        // that the old minimum corner plus dMin stays in place. Example: bounds centered at x 0
        // with size 2 and scale 1, dMin 0, dMax 2: new scale x 2, oldMin -1, newOldMin -2, offset
        // +1, so the left edge stays at -1.
        const float texelSizeScale = 0.1f; // 少し緩め
        tk2dSpriteDefinition sprite = CurrentSprite;
        Vector3 absScale = new Vector3(Mathf.Abs(_scale.x), Mathf.Abs(_scale.y), Mathf.Abs(_scale.z));
        Vector3 oldMin = Vector3.Scale(sprite.untrimmedBoundsData[0], _scale) - 0.5f * Vector3.Scale(sprite.untrimmedBoundsData[1], absScale);
        Vector3 oldScaledSize = Vector3.Scale(sprite.untrimmedBoundsData[1], absScale);
        // After the division below, newScaledSize holds the new scale per axis, not a size.
        Vector3 newScaledSize = oldScaledSize + dMax - dMin;
        newScaledSize.x /= sprite.untrimmedBoundsData[1].x;
        newScaledSize.y /= sprite.untrimmedBoundsData[1].y;
        // 長さほぼ0はそのままでいい
        if ((sprite.untrimmedBoundsData[1].x * newScaledSize.x) < (sprite.texelSize.x * texelSizeScale) && newScaledSize.x < absScale.x) {
            dMin.x = 0; newScaledSize.x = absScale.x;
        }
        if ((sprite.untrimmedBoundsData[1].y * newScaledSize.y) < (sprite.texelSize.y * texelSizeScale) && newScaledSize.y < absScale.y) {
            dMin.y = 0; newScaledSize.y = absScale.y;
        }

        Vector2 change = new Vector3(
            Mathf.Approximately(absScale.x, 0) ? 0 : newScaledSize.x / absScale.x,
            Mathf.Approximately(absScale.y, 0) ? 0 : newScaledSize.y / absScale.y
        );
        Vector3 newOldMin = new Vector3(oldMin.x * change.x, oldMin.y * change.y);
        Vector3 offset = dMin + oldMin - newOldMin; offset.z = 0;
        transform.position = transform.TransformPoint(offset);
        scale = new Vector3(_scale.x * change.x, _scale.y * change.y, _scale.z);
    }
    
    private void SetClipCenter( Vector2 center )
    {
        // Both axes are clamped to 0-1. clipCenterChanged forces SetVertexAngles to recompute even
        // though the sprite definition is unchanged.
        center.x = Mathf.Clamp01(center.x);
        center.y = Mathf.Clamp01(center.y);
        if( clipCenter != center )
        {
            clipCenter = center;
            clipCenterChanged = true;
            UpdateGeometry();
        }
    }
    
    private void SetStartAngle( float angle )
    {
        // Wraps into [0, 360): -90 gives 270 and 450 gives 90.
        angle %= 360.0f;
        if( angle < 0.0f ){
            angle += 360.0f;
        }
        if( startAngle != angle )
        {
            startAngle = angle;
            UpdateGeometry();
        }
    }
    
    private void SetDrawAngle( float angle )
    {
        // Out-of-range sweeps are clamped, not wrapped, so 400 gives 360, which is a full
        // unclipped quad.
        angle = Mathf.Clamp( angle, -360.0f, 360.0f );
        if( drawAngle != angle )
        {
            drawAngle = angle;
            UpdateGeometry();
        }
    }
}
