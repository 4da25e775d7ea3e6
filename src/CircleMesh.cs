/*
 * Draws a cooldown ring as a mesh rebuilt every frame. While Rotation is set, _angle grows by Rate
 * degrees per second, and the mesh becomes an arc band between radii Min and Max from 0 up to
 * _angle, built in SLICE_ANGLE-degree slices. Once the angle passes 359 the ring is drawn full,
 * the countdown stops, and the matching CDFinish message goes to the object tagged
 * SkillUIController; ReStartCD and Refresh start again from 0. Nothing happens unless
 * GameRunningData.m_pIns exists with isSkillCD_On.
 */
using UnityEngine;

public class CircleMesh : MonoBehaviour {
    /// <summary>
    /// Slice width in degrees, which must not be 0 because it divides the angle.
    /// </summary>
    public int SLICE_ANGLE = 2;//每个区域的弧度情况
    public int SkillNumer;
    
  	public Material mat;
    

    private MeshFilter _circleMeshFilter;//MEsh过滤组件
    private Mesh _circleMesh;//读到MeshFilter中的mesh
    private Vector3[] _circleVertices;//Mesh顶点信息
    private Vector2[] _circleUV;//UV信息
    private Color[] _circleColor;//颜色信息
    private int[] _circleIndex;//作顶点引用的索引
    public float _angle;//角度
    public int Min;//内半径
    public int Max;//外半径
    public int Rate;
    private bool Rotation;
    // Use this for initialization
    void Start () {
        if (GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On){ return;}
        // The mesh filter is created here, so every later frame writes into this component.
        _circleMeshFilter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
		gameObject.renderer.material = mat;
        _circleMesh = new Mesh();
        _angle = 0;
    }
    
    // Update is called once per frame
    void Update () {
        if (GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On)
        {
            Debug.Log(":   dont work ");
            return;
        }
        if (Rotation) {
            _angle += Time.deltaTime * Rate;    
        }else{
            return;
        }
        // Past 359 the angle is pinned to 360, so this last frame draws the full ring; below that
        // it is wrapped with % 360.
        if(_angle > 359 && Rotation){
            Rotation = false;
            _angle = 360;
            FinishCD();
        }

        if (_angle != 360) {
            _angle = _angle % 360;
        }
        
        // Point count is the number of whole slices plus one. For example, _angle 45 with
        // SLICE_ANGLE 2 gives 22 + 1 = 23 points at 0 to 44 degrees, so 46 vertices and 22 quads,
        // or 132 indices.
        int iAngle = (int)_angle;
        iAngle = iAngle / SLICE_ANGLE;
        iAngle ++;

        _circleVertices = new Vector3[iAngle * 2];
        _circleUV = new Vector2 [iAngle * 2];
        _circleColor = new Color[iAngle * 2];
        _circleIndex = new int [(iAngle-1)*2*3];

        for (int i=0;i<iAngle;i++) {
            float fTempAngle = i * SLICE_ANGLE * Mathf.Deg2Rad;

            float x1 = Min * Mathf.Cos(fTempAngle);

            float x2 = Max * Mathf.Cos(fTempAngle);

            float y1 = Min * Mathf.Sin(fTempAngle);

            float y2 = Max * Mathf.Sin(fTempAngle);

            // Each point has an outer vertex at the even index and an inner vertex at the odd
            // index.
            _circleVertices[i*2] = new Vector3 (x2,y2,0);

            _circleVertices[i*2+1] = new Vector3 (x1,y1,0);

            _circleColor[i*2] = Color.white;

            _circleColor[i*2+1] = Color.white;

            // U runs from 1 at angle 0 down to 0 at the last point, and V is 1 on the outer edge
            // and 0 on the inner edge, so the texture stretches over the visible arc.
            float fS = 1.0f/(iAngle-1);

            _circleUV[i*2] = new Vector2 (1.0f-i*fS,1);

            _circleUV[i*2+1] = new Vector2 (1.0f-i*fS,0);
        }
        for (int j=0;j<iAngle-1;j++) {

            // Each slice quad is split into the triangles (2j, 2j+1, 2j+2) and (2j+2, 2j+1, 2j+3).
            _circleIndex[6*j] = j*2;//0-0,1-2,2-4,3-6

            _circleIndex[6*j+1] = j*2+1;//0-1,1-3,2-5,3-7

            _circleIndex[6*j+2] = j*2+2;//0-2,1-4,2-6,3-8

            _circleIndex[6*j+3] = j*2+2;//0-2,1-4,2-6,3-8

            _circleIndex[6*j+4] = j*2+1;//0-1,1-3,2-5,3-7

            _circleIndex[6*j+5] = j*2+3;//0-3,1-5,2-7,3-9
        }
        
        // Clearing first stops the old triangles from indexing past a new vertex array that may be
        // shorter.
        _circleMesh.Clear();
        _circleMesh.vertices = _circleVertices;
        _circleMesh.colors = _circleColor;
        _circleMesh.uv = _circleUV;
        _circleMesh.triangles = _circleIndex;
        _circleMeshFilter.mesh = _circleMesh;

    }

    /// <summary>
    /// Unlike CD_Counter, this only sends the create message and never starts the ring.
    /// </summary>
    void CheckSkill () {
        if (!Rotation) {
            GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
            if (SkillNumer == 1) {
                SkillUIController.SendMessage("CreateMagicCircle_01");
            }else if(SkillNumer == 2){
                SkillUIController.SendMessage("CreateMagicCircle_02");
            }else if(SkillNumer == 3){
                SkillUIController.SendMessage("CreateMagicCircle_03");
            }
        }
    }

    /// <summary>
    /// Ignored while the ring is running; Refresh has no such guard.
    /// </summary>
    void ReStartCD () {
        if(Rotation){
            return;
        }
        GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
        Rotation = true;
        _angle = 0;
        if(SkillNumer == 1){
            SkillUIController.SendMessage("CDRestart_01");
        }else if(SkillNumer == 2){
            SkillUIController.SendMessage("CDRestart_02");
        }else if(SkillNumer == 3){
            SkillUIController.SendMessage("CDRestart_03");
        }
    }

    void ShowShadow () {
    }

    void Refresh () {
        Rotation = true;
        _angle = 0;
        GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
        if(SkillNumer == 1){
            SkillUIController.SendMessage("CDRestart_01");
        }else if(SkillNumer == 2){
            SkillUIController.SendMessage("CDRestart_02");
        }else if(SkillNumer == 3){
            SkillUIController.SendMessage("CDRestart_03");
        }
    }

    void FinishCD () {
        Rotation = false;
        GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
        if(SkillNumer == 1){
            SkillUIController.SendMessage("CDFinish_01");
        }else if(SkillNumer == 2){
            SkillUIController.SendMessage("CDFinish_02");
        }else if(SkillNumer == 3){
            SkillUIController.SendMessage("CDFinish_03");
        }
    }


}
