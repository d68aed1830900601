/*
 * Static helpers for a 2D Unity game: angle and vector math in degrees, polygon overlap tests,
 * pooled points, sprite layout, saving a screenshot and opening web pages. Polygon builds a
 * four-corner box mask from a sprite's position, size, scale, origin and angle through
 * PH.rotatePoint. PH.checkOverlapBetweenRotatedPolygons then tests two masks, first by edge
 * crossings (UMath.isIntersection) and then by full containment (PolygonContainsPoint). Several PH
 * methods, and Point.recycle, hand back shared Point instances rather than new ones. A caller must
 * therefore copy a result before the next call, and pooled points stay valid only until
 * Point.resetPoolIndex runs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class PH
{
    /// <summary>
    /// Global multiplier applied by setVelocity, so every velocity built there scales with it.
    /// </summary>
    public static float roomSpeed = 1f;
    public static float DEG_TO_RAD = UMath.PI / 180;
    public static float RAD_TO_DEG = 180 / UMath.PI;
    
    /// <summary>
    /// Moves currentValue one step of size speed toward targetValue without overshooting. For
    /// example, current 5, target 6, speed 2 gives 7, which is clamped to 6. Equal values are
    /// returned unchanged.
    /// </summary>
    public static float towardValue(float currentValue, float targetValue, float speed)
    {
        if (targetValue > currentValue) {
            currentValue += speed;
            if (currentValue > targetValue)
                currentValue = targetValue;
        } else {
            if (targetValue < currentValue) {
                currentValue -= speed;
                if (currentValue < targetValue)
                    currentValue = targetValue;
            }
        }
        return currentValue;
    }
    
    /// <summary>
    /// Joins the values' ToString results with commas and sends the text to the Unity console. With
    /// no arguments an empty string is logged, and a null element throws when ToString is called on
    /// it.
    /// </summary>
    public static void log(params object[] values)
    {
        string values_string = string.Empty;
        foreach (object value in values) {
            values_string += value.ToString()+",";
        }
        
        // Removes the trailing comma that the loop leaves after the last value.
        if (values_string.Length > 0)
            values_string = values_string.Substring(0,values_string.Length-1);
        
        Debug.Log(values_string);
    }
    
    /// <summary>
    /// Reports overlap when any edge of one polygon crosses any edge of the other, or when every
    /// vertex of one lies inside the other. Edges join consecutive list entries only, so the shape
    /// is closed only if its last point repeats its first, as getMask arranges.
    /// </summary>
    public static bool checkOverlapBetweenRotatedPolygons(System.Collections.Generic.List<Point> polygon, System.Collections.Generic.List<Point> rotatedPolygon)
    {
        float l1x = 0;
        float l1y = 0;
        float l2x = 0;
        float l2y = 0;        
        
        for(int p=1; p<polygon.Count;p++)
        {
            l1x = polygon[p-1].x;
            l1y = polygon[p-1].y;
            l2x = polygon[p].x;
            l2y = polygon[p].y;
                    
            for(int rp=1;rp<rotatedPolygon.Count;rp++)
            {                
                float l2_1x = rotatedPolygon[rp-1].x;
                float l2_1y = rotatedPolygon[rp-1].y;
                float l2_2x = rotatedPolygon[rp].x;
                float l2_2y = rotatedPolygon[rp].y;
                
                if ( UMath.isIntersection(l1x,l1y,l2x,l2y,l2_1x,l2_1y,l2_2x,l2_2y) )
                    return true;
            }
        }
        
        // With no edge crossing, the shapes can still overlap if one sits wholly inside the other,
        // so containment is checked in both directions.
        bool all_points_inside_polygon = true;
        
        for (int i=0; i < polygon.Count; i++) {
            Point p = polygon[i];
            
            if (!PolygonContainsPoint(rotatedPolygon, p))
            {
                all_points_inside_polygon = false;
                break;
            }
        }
        
        if (all_points_inside_polygon)
            return true;
        
        all_points_inside_polygon = true;
        
        for (int i=0; i < rotatedPolygon.Count; i++) {
            Point p = rotatedPolygon[i];
            
            if (!PolygonContainsPoint(polygon, p))
            {
                all_points_inside_polygon = false;
                break;
            }
        }
        
        if (all_points_inside_polygon)
            return true;
        
        return false;
    }
    /// <summary>
    /// Even-odd ray casting: each edge whose y span straddles the test point's y, and whose
    /// crossing x lies left of the test point, flips c. An odd count of flips means inside. j
    /// trails i by one vertex, starting at the last, so the edge from the last vertex back to the
    /// first is included too.
    /// </summary>
    public static bool PolygonContainsPoint(System.Collections.Generic.List<Point> polygon, Point testPoint)
    {
     	bool c = false;
     	
     	int j = polygon.Count-1;
     	
     	for (int i = 0; i < polygon.Count ; i++ )
     	{
            // A vertex whose y is within 0.001 of the test y counts as being at or above it, so
            // the point is treated as covered by the edge on that side.
            if ((polygon[i].y < testPoint.y && (polygon[j].y >= testPoint.y || UMath.floatsEqual(polygon[j].y , testPoint.y, 0.001f))) ||
               (polygon[j].y < testPoint.y && (polygon[i].y >= testPoint.y || UMath.floatsEqual(polygon[i].y , testPoint.y, 0.001f)))) {
                // Linear interpolation gives the edge's x at the test point's y; the straddle test
                // above keeps the two endpoint y values apart.
                if (polygon[i].x + (testPoint.y - polygon[i].y) / (polygon[j].y - polygon[i].y) * (polygon[j].x - polygon[i].x) < testPoint.x) {
                    c = !c;
                }
            }
            j = i;
        }
        
        return c;
    }
    
    /// <summary>
    /// Shared result for quadraticBezierPoint; every call overwrites and returns this same
    /// instance.
    /// </summary>
    private static Point qBezierPoint = new Point();
    /// <summary>
    /// Evaluates the quadratic Bezier (1-u)²·anchor1 + 2(1-u)u·control + u²·anchor2 for u from 0 at
    /// anchor1 to 1 at anchor2. The result is the shared qBezierPoint, so copy it before calling
    /// again.
    /// </summary>
    public static Point quadraticBezierPoint(float u, Point anchor1, Point anchor2, Point control)
    {
        float ut = 1 - u;
        float posX = ( UMath.pow(ut,2) * anchor1.x) + (2 * ut * u * control.x) + ( UMath.pow(u,2) * anchor2.x);
        float posY = ( UMath.pow(ut,2) * anchor1.y) + (2 * ut * u * control.y) + ( UMath.pow(u,2) * anchor2.y);
        
        qBezierPoint.setTo(posX, posY);
        
        return qBezierPoint;
    }
    
    /// <summary>
    /// Direction of the curve at u, in degrees from atan2 (not normalized to 0..360). It is taken
    /// from the difference between the two linear blends that the curve interpolates between.
    /// </summary>
    public static float quadraticBezierAngle(float u, Point anchor1, Point anchor2, Point control)
    {
        float ut = 1 - u;
        float x = ((ut * control.x) + (u * anchor2.x)) - ((ut * anchor1.x) + (u * control.x));
        float y = ((ut * control.y) + (u * anchor2.y)) - ((ut * anchor1.y) + (u * control.y));
        
        return RAD_TO_DEG*UMath.atan2(y,x);
    }
    
    /// <summary>
    /// Logarithm of val in base b, through the change-of-base rule.
    /// </summary>
    public static float logx(float val, float b=10)
    {        
        return UMath.log(val)/UMath.log(b);        
    }
    
    /// <summary>
    /// Rounds to decimalPlaces digits: 2 places gives divisor 100, and 3.14159 becomes
    /// round(314.159) / 100 = 3.14.
    /// </summary>
    public static float roundDec(float numIn, float decimalPlaces)
    {
        int divisor = (int)UMath.pow(10,decimalPlaces); 
        float numOut = UMath.round(numIn*divisor) / (float)divisor;
        
        return numOut;
    }

    /// <summary>
    /// Folds angles into 0..360: 725 becomes 5, -30 becomes 330 and -370 becomes -10 + 360 = 350.
    /// Exactly 360 is left as 360, and -360 also ends as 360.
    /// </summary>
    public static float normalizeAngle(float angle)
    {
        if (angle > 360)
        {
            angle = angle % 360;
        }
        else if (angle < 0)
        {
            if (angle < -359)
                angle = -1*(UMath.abs(angle)%360);
            angle = angle + 360;
        }
        return angle;
    }
    
    /// <summary>
    /// True when angle lies within angleRange degrees of angleMiddle, allowing for wrap at 0/360.
    /// For angle 10, middle 0 and range 20, the bounds are -20 and 20. All three values are then
    /// shifted up by 360, to 340, 380 and 370, and 370 falls inside.
    /// </summary>
    public static bool isAngleInZone(float angle, float angleMiddle, float angleRange)
    {
        angle = normalizeAngle(angle);
        angleMiddle = normalizeAngle(angleMiddle);
        
        
        float angleMin = angleMiddle - angleRange;
        float angleMax = angleMiddle + angleRange;
        
        // center if min is < 0
        if (angleMin < 0)
        {
            angleMin += 360;
            angleMax += 360;
            angle += 360;
        }
        
        if (angleMin < angleMax)
        {
            // The ±360 variants catch an angle that sits on the other side of the wrap from the
            // shifted window.
            if ((angle >= angleMin && angle <= angleMax) ||
                (angle + 360 >= angleMin && angle + 360 <= angleMax) ||
                (angle - 360 >= angleMin && angle - 360 <= angleMax))
                return true;
            else
                return false;
        }
        else
        {
            if (angle >= angleMax && angle <= angleMin)
                return true;
            else
                return false;
        }
    }
    
    /// <summary>
    /// Returns the smaller of the plain difference and the sum of each angle's distance to 0°. For
    /// 350 and 10, the plain difference is 340 and the sum is 10 + 10 = 20, so 20 is returned.
    /// </summary>
    public static float getSmallerAngleDifference(float angle1, float angle2)
    {
        angle1 = normalizeAngle(angle1);
        angle2 = normalizeAngle(angle2);
        
        
        float firstOption = UMath.abs(angle1 - angle2);
        
        float secondOption = 0;
        
        if (angle1 <= 180)
            secondOption += angle1;
        else if (angle1 > 180)
            secondOption += (360 - angle1);
        
        if (angle2 <= 180)
            secondOption += angle2;
        else if (angle2 > 180)
            secondOption += (360 - angle2);
        
        if (firstOption <= secondOption)
            return firstOption;
        else
            return secondOption;
    }
    
    public static float distance(float X1, float Y1, float X2, float Y2)
    {
        return UMath.sqrt((X2-X1)*(X2-X1) + (Y2-Y1)*(Y2-Y1));
    }
    
    /// <summary>
    /// Heading from the source point to the target point, in degrees 0..360, measured with atan2 in
    /// screen axes.
    /// </summary>
    public static float angleTowards(float targetX, float targetY, float sourceX, float sourceY)
    {
        return normalizeAngle(UMath.atan2(targetY-sourceY,targetX-sourceX)*RAD_TO_DEG);
    }
    
    /// <summary>
    /// Shared result for setVelocity; every call overwrites and returns this same instance.
    /// </summary>
    private static Point pointX = new Point();
    /// <summary>
    /// Converts a speed and a direction in degrees into x/y components, scaled by roomSpeed. Speed
    /// 2 at 90° gives roughly (0, 2) when roomSpeed is 1. The result is the shared pointX.
    /// </summary>
    public static Point setVelocity(float speed, float direction) {
        pointX.x = PH.roomSpeed * speed * UMath.cos(direction * DEG_TO_RAD);
        pointX.y = PH.roomSpeed * speed * UMath.sin(direction * DEG_TO_RAD);
        return pointX;
    }
    
    public static Point limitVelocity(Point velocity, float limitVel)
    {
        float totalVel = totalVelocity(velocity);
        
        if (totalVel > limitVel)
        {
            float divider = totalVel / limitVel;
            
            divider *= divider;
            
            velocity.x /= divider;
            velocity.y /= divider;
            
        }
        return velocity;
    }
        
    /// <summary>
    /// Magnitude of the velocity vector.
    /// </summary>
    public static float totalVelocity(Point velocity)
    {
        return UMath.sqrt(UMath.pow(velocity.x,2) + UMath.pow(velocity.y,2));
    }
    
    /// <summary>
    /// Direction of the velocity in degrees 0..360.
    /// </summary>
    public static float getDirection(Point velocity)
    {        
        return normalizeAngle(UMath.atan2(velocity.y,velocity.x)*RAD_TO_DEG);
    }  
    
    /// <summary>
    /// Keeps the velocity's magnitude and replaces its direction. The result comes from
    /// setVelocity, so it is the shared pointX and is scaled by roomSpeed again.
    /// </summary>
    public static Point setDirection(Point velocity, float direction) {

        return setVelocity( totalVelocity(velocity), direction);        
    }
    
    /// <summary>
    /// Scratch points for motion_add; its return value is always resultVel, shared across calls.
    /// </summary>
    private static Point addedVelocity = new Point();
    private static Point resultVel = new Point();
    /// <summary>
    /// Adds a push of addSpeed in direction addDir (degrees) to curVelocity. curVelocity itself is
    /// not modified; the sum goes into the shared resultVel.
    /// </summary>
    public static Point motion_add(Point curVelocity, float addSpeed, float addDir)
    {
        addedVelocity.x = addSpeed * UMath.cos(DEG_TO_RAD*addDir);
        addedVelocity.y = addSpeed * UMath.sin(DEG_TO_RAD*addDir);
        
        resultVel.x = curVelocity.x + addedVelocity.x;
        resultVel.y = curVelocity.y + addedVelocity.y;
        
        
        return resultVel;
    }
    
    /// <summary>
    /// Maps Arg0 from the range Arg1..Arg2 onto Arg3..Arg4 and clamps the result to that output
    /// range. With 0..10 mapped to 100..200, an Arg0 of 5 gives 150 and an Arg0 of 20 gives 300,
    /// clamped to 200. The else branch clamps the same way when the output range runs downward.
    /// </summary>
    public static float scaleclamp(float Arg0,float Arg1,float Arg2,float Arg3,float Arg4)
    {
        if (Arg4 > Arg3)
        {
            return UMath.max(UMath.min(Arg3 + (((Arg0 - Arg1) / (Arg2 - Arg1)) * (Arg4 - Arg3)),Arg4),Arg3);
        }
        else
        {
            return UMath.max(UMath.min(Arg3 + (((Arg0 - Arg1) / (Arg2 - Arg1)) * (Arg4 - Arg3)),Arg3),Arg4);
        }
    }
    
    /// <summary>
    /// Rotates (X, Y) around the pivot by Angle degrees and writes the result into P, or into a
    /// pooled point when P is null. With Angle 90, a point one unit right of the pivot lands one
    /// unit below it in y-down coordinates.
    /// </summary>
    public static Point rotatePoint(float X, float Y, float PivotX, float PivotY, float Angle, Point P=null) 
    {
        if (P == null)
            P = Point.recycle();

        // The angle is negated and y is measured upward from the pivot; the second flip is undone
        // when P.y is written back.
        float new_Angle = -Angle / 180 * UMath.PI;
        float t_x = X - PivotX;
        float t_y = PivotY - Y;
        
        P.x = PivotX + (UMath.cos(new_Angle) * t_x) - (UMath.sin(new_Angle) * t_y);
        P.y = PivotY - ((UMath.sin(new_Angle) * t_x) + (UMath.cos(new_Angle) * t_y));
        
        return P;
    }
    
    
    /// <summary>
    /// Same rotation as rotatePoint, done in float and then stored as decimal; a new PointDec is
    /// created when none is passed.
    /// </summary>
    public static PointDec rotatePointDec(float X, float Y, float PivotX, float PivotY, float Angle, PointDec P=null) 
    {
        if (P == null)
            P = new PointDec(new decimal(0),new decimal(0));
        
        float new_Angle = -Angle / 180 * UMath.PI;
        float t_x = X - PivotX;
        float t_y = PivotY - Y;
        
        P.x = (decimal)(PivotX + (UMath.cos(new_Angle) * t_x) - (UMath.sin(new_Angle) * t_y));
        P.y = (decimal)(PivotY - ((UMath.sin(new_Angle) * t_x) + (UMath.cos(new_Angle) * t_y)));
        
        return P;
    }
    
    /// <summary>
    /// Horizontal component of a vector of length H at angle A in degrees.
    /// </summary>
    public static float lengthdir_x(float H, float A)
    {
        return UMath.cos(A*DEG_TO_RAD) * H;
    }
    
    public static float lengthdir_y(float H, float A)
    {
        return UMath.sin(A*DEG_TO_RAD) * H;
    }
    
    /// <summary>
    /// Returns a value scaled from UMath.random() across 0..Range.
    /// </summary>
    public static float random(float Range)
    {
        return UMath.random()*Range;
    }
    
    /// <summary>
    /// Zero counts as positive here, so the result is only ever 1 or -1.
    /// </summary>
    public static float sign(float Num)
    {
        if (Num >= 0) 
            return 1; 
        else
            return -1;
    }
        
    /// <summary>
    /// Linear search using element.Equals, so a null element throws instead of matching.
    /// </summary>
    public static bool isInArray<T>(T element, System.Collections.Generic.List<T> array) {
        for(int i=0;i<array.Count;i++)
        {
            if (element.Equals(array[i]))
                return true;
        }
        return false;
    }
    
    /// <summary>
    /// Picks a random entry from the argument list; with no arguments the index is 0 and the lookup
    /// throws.
    /// </summary>
    public static T choose<T>(params T[] Options)
    {
        int choice = UMath.floor(UMath.random()*Options.Length);
        
        return Options[choice];
    }
    
    public static T choose<T>(System.Collections.Generic.List<T> Options)
    {
        int choice = UMath.floor(UMath.random()*Options.Count);
        
        return Options[choice];
    }
       
    /// <summary>
    /// Extension method that takes a random entry out of the list and returns it; the list shrinks
    /// by one.
    /// </summary>
    public static T chooseAndRemove<T>(this System.Collections.Generic.List<T> Options)
    {
        int choiceOption = UMath.floor(UMath.random()*Options.Count);
        T choice = Options[choiceOption];
        Options.RemoveAt(choiceOption);
        
        return choice;
    }
    
    public static float sumArray(System.Collections.Generic.List<float> array) {
        float sum = 0;
        
        for(int i=0; i<array.Count; i++)
            sum += array[i];
        
        return sum;
    }  
    
    /// <summary>
    /// Scratch points shared by attachToPart; rotated receives the output of rotatePoint.
    /// </summary>
    private static Point pivotRoot = new Point();
    private static Point pivotE = new Point();
    private static Point rotated = new Point();
    /// <summary>
    /// Places follower at parent plus partOff, then swings it around the parent's origin by angle.
    /// It does this by rotating the follower's own origin point and subtracting that origin again.
    /// The follower is moved in place, and its new position is also copied into resultPoint, or
    /// into a pooled point when none is given.
    /// </summary>
    public static Point attachToPart(FlxMover follower, FlxMover parent, Point partOff, float angle=0, Point resultPoint=null)
    {
        follower.x = parent.x+partOff.x;
        follower.y = parent.y+partOff.y;
        
        pivotRoot.x = parent.x+parent.originX;
        pivotRoot.y = parent.y+parent.originY;
        
        pivotE.x = follower.x+follower.originX;
        pivotE.y = follower.y+follower.originY;
        
        PH.rotatePoint(pivotE.x,pivotE.y,pivotRoot.x,pivotRoot.y,angle,rotated);  

        follower.x = rotated.x-follower.originX;  
        follower.y = rotated.y-follower.originY;
        
        if (resultPoint == null)
            resultPoint = Point.recycle();

        resultPoint.x = follower.x;
        resultPoint.y = follower.y;
        
        return resultPoint;
    }
}

/// <summary>
/// Mutable 2D point with optional z and index fields. It is used both as a plain value holder and
/// through the static recycle pool.
/// </summary>
public class Point
{
    public float x;
    public float y;
    public float z;
    public int index;
    
    public Point(float px =0, float py =0, float pz =0, int pindex =0) {
        x = px;
        y = py;
        z = pz;
        index = pindex;
    }
    
    public Point set(float xa=0, float ya=0, float z=0, int index=0) {
        this.x = xa;
        this.y = ya;
        this.z = z;
        this.index = index;
        
        return this;
    }
    
    public Point setTo(float xa=0, float ya=0, float z=0, int index=0) {
        this.x = xa;
        this.y = ya;
        this.z = z;
        this.index = index;
        
        return this;
    }
    
    
    /// <summary>
    /// Direction from the origin in degrees, from atan2, so within -180..180.
    /// </summary>
    public float angle()
    {
        return UMath.atan2(y,x)*57.295776f;
    }
    
    public float length()
    {
        return distanceTo(0,0);
    }
    
    public Point clone()
    {
        return new Point(x,y,z,index);
    }
    
    public void copyFrom(Point other)
    {
        x = other.x;
        y = other.y;
        z = other.z;
        index = other.index;
    }
    
    /// <summary>
    /// Rescales the vector to length max while keeping its direction.
    /// </summary>
    public void normalize(float max) {
        float c_angle = PH.normalizeAngle(UMath.atan2(y,x)*PH.RAD_TO_DEG);
        
        x = max*UMath.cos(c_angle*PH.DEG_TO_RAD);
        y = max*UMath.sin(c_angle*PH.DEG_TO_RAD);
    }
    
    /// <summary>
    /// Shrinks each component toward zero by a fraction of its own size, without crossing zero. For
    /// example, x = 10 with valueX 0.1 becomes 9, and a valueX of 1 or more sets x to 0.
    /// </summary>
    public void friction (float valueX, float valueY)
    {
        if (x > 0)
        {
            x -= UMath.abs(x)*(valueX);
            if (x < 0)
                x = 0;
        }
        else if (x < 0)
        {
            x += UMath.abs(x)*(valueX);
            if (x > 0)
                x = 0;
        }
        
        if (y > 0)
        {
            y -= UMath.abs(y)*(valueY);
            if (y < 0)
                y = 0;
        }
        else if (y < 0)
        {
            y += UMath.abs(y)*(valueY);
            if (y > 0)
                y = 0;
        }
    }
    
    public virtual float distanceTo(float x, float y) {
        return PH.distance(x,y,this.x,this.y);
    }
    
    /// <summary>
    /// Index of the next free slot in the pool; resetPoolIndex sets it back to 0 so every pooled
    /// point is handed out again.
    /// </summary>
    private static int _pointI = 0;
    
    private static System.Collections.Generic.List<Point> _weakPoints = new System.Collections.Generic.List<Point>();
    
    /// <summary>
    /// Hands out the next pooled Point and overwrites its fields with the arguments. When the index
    /// reaches the end of the pool, one more point is added first, so the pool grows to the largest
    /// number of points used between resets.
    /// </summary>
    public static Point recycle(float x=0, float y=0, float z=0, int index=0)
    {
        if (_pointI>=_weakPoints.Count)
            _weakPoints.push(new Point(0,0,0));
          
        _weakPoints[_pointI].x = x;
        _weakPoints[_pointI].y = y;
        _weakPoints[_pointI].z = z;
        _weakPoints[_pointI].index = index;
          
        _pointI++;
          
        return _weakPoints[_pointI-1];
    }
    
    public static void resetPoolIndex()
    {
        _pointI = 0;
    }
}
/// <summary>
/// Decimal-precision counterpart of Point holding x and y only; rotatePointDec fills it.
/// </summary>
public class PointDec
{
    public decimal x;
    public decimal y;
    
    public PointDec(decimal px =0m, decimal py =0m) {
        x = px;
        y = py;
    }
    
    public PointDec set(decimal xa =0m, decimal ya =0m) {
        this.x = xa;
        this.y = ya;
        
        return this;
    }
    
    public PointDec setTo(decimal xa =0m, decimal ya =0m) {
        this.x = xa;
        this.y = ya;
        
        return this;
    }
    
    public PointDec clone()
    {
        return new PointDec(x,y);
    }
    
    public void copyFrom(PointDec other)
    {
        x = other.x;
        y = other.y;
    }
}
/// <summary>
/// Collision mask for a sprite. By default it holds five points: four corners rebuilt on each
/// getMask call, plus a fifth slot that repeats the first corner to close the outline.
/// </summary>
public class Polygon
{    
    public FlxMover sprite;
    public float scaleX=1;
    public float scaleY=1;
    public bool fixedSize=false;
    public float fixedWidth=1;
    public float fixedHeight=1;
    
    /// <summary>
    /// Fraction of the sprite's width and height that the mask covers, centered on the sprite; 1 is
    /// full size and 0.5 trims a quarter from each side.
    /// </summary>
    public float size = 1;
    
    private System.Collections.Generic.List<Point> polygon;
    
    /// <summary>
    /// Static parent group for every polygon's debug dots. It must be assigned before any Polygon
    /// is constructed, because the constructor adds ownDots to it.
    /// </summary>
    public static FlxGroup dots;
    public FlxGroup ownDots;
    public bool drawDots = false;
    
    /// <summary>
    /// Creates this polygon's dot group, adds it under the shared dots group, and then either
    /// builds the default five-point mask or adopts the given point list.
    /// </summary>
    public Polygon(FlxMover sprite, System.Collections.Generic.List<Point> points, float size=1, bool autoCreateMask=true, float offsetX=0)
    {
        ownDots = FlxNew.Create<FlxGroup>();
        ownDots.Construct();
        dots.add(ownDots);
        
        this.size = size;
        this.sprite = sprite;
        
        if (autoCreateMask)
            this.autoGenerateMask();
        else
            this.createMask(points);
    }
    
    /// <summary>
    /// Makes getMask use w and h in place of the sprite's own width and height.
    /// </summary>
    public void setFixedSize(float w, float h)
    {
        this.fixedSize = true;
        this.fixedWidth = w;
        this.fixedHeight = h;
    }
    
    public bool checkOverlapWith(Polygon polygon2)
    {
        bool overlap = PH.checkOverlapBetweenRotatedPolygons(this.getMask(), polygon2.getMask());
        
        return overlap;
    }
        
    /// <summary>
    /// Recomputes the mask corners in place from the sprite's current position, size, scale, origin
    /// and angle, each corner rotated around the sprite's origin. The list needs at least five
    /// entries, because indices 0 to 4 are written. With size, scaleX and sprite.scaleX all 1, the
    /// first corner is (sprite.x, sprite.y) before rotation.
    /// </summary>
    public System.Collections.Generic.List<Point> getMask()
    {
        float width = sprite.width;
        float height = sprite.height;
        
        if (fixedSize)
        {
            width = fixedWidth;
            height = fixedHeight;
        }
        
        // Each corner is inset by (1 - size*scale)/2 of the box, then moved by the share of the
        // sprite scale's shrink that falls on that side of the origin.
        PH.rotatePoint(sprite.x+ ((1-size*scaleX)*width)/2 + (((float)sprite.originX)/(width/2)) * (1-sprite.scaleX)*(width)/2,
                       sprite.y+ ((1-size*scaleY)*height)/2 + (((float)sprite.originY)/(height/2)) * (1-sprite.scaleY)*(height)/2, 
                       sprite.x+(sprite.originX),
                       sprite.y+(sprite.originY),
                       sprite.angle, polygon[0]);
        PH.rotatePoint(sprite.x+width-((1-size*scaleX)*width)/2 - ((width-sprite.originX)/(width/2))* (1-sprite.scaleX)*(width)/2,
                       sprite.y+((1-size*scaleY)*height)/2  + (((float)sprite.originY)/(height/2)) * (1-sprite.scaleY)*(height)/2, 
                       sprite.x+sprite.originX,
                       sprite.y+sprite.originY,
                       sprite.angle, polygon[1]);
        PH.rotatePoint(sprite.x+width-((1-size*scaleX)*width)/2 - ((width-sprite.originX)/(width/2))* (1-sprite.scaleX)*(width)/2,
                       sprite.y+height-((1-size*scaleY)*height)/2 - ((height-sprite.originY)/(height/2))* (1-sprite.scaleY)*height/2,
                       sprite.x+sprite.originX,
                       sprite.y+sprite.originY,
                       sprite.angle, polygon[2]);
        PH.rotatePoint(sprite.x+((1-size*scaleX)*width)/2 + (((float)sprite.originX)/(width/2)) * (1-sprite.scaleX)*(width)/2,
                       sprite.y+height-((1-size*scaleY)*height)/2  - ((height-sprite.originY)/(height/2))* (1-sprite.scaleY)*height/2,
                       sprite.x+sprite.originX,
                       sprite.y+sprite.originY,
                       sprite.angle, polygon[3]);
        
        // Slot 4 becomes the same object as corner 0, so the edge loop in
        // checkOverlapBetweenRotatedPolygons closes the box.
        polygon[4] = polygon[0];
        
        // DEBUG
        if (drawDots)
        {
        
            for(int p=0;p<polygon.Count;p++)
            {
                FlxSprite placedDot;
                
                // Dot sprites are reused across calls, and new 4x4 ones are added only when there
                // are more points than dots.
                if (ownDots.members.Count > p)
                    placedDot = ownDots.members[p] as FlxSprite;
                else
                {
                    placedDot = FlxNew.Create<FlxSprite>();
                    placedDot.Construct(0,0);
                    placedDot.makeGraphic(4,4,0xffff0000);
                    ownDots.add(placedDot);
                }
                
                placedDot._x = polygon[p].x;
                placedDot._y = polygon[p].y;
                placedDot.draw();
            }
        }
        
        
        return polygon;
    }
    
    /// <summary>
    /// Repeats the constructor's assignments without creating or registering the dot group.
    /// </summary>
    private void Start(FlxMover sprite, System.Collections.Generic.List<Point> points, float size=1, bool autoCreateMask=true, float offsetX=0)
    {
        this.size = size;
        this.sprite = sprite;
        
        if (autoCreateMask)
            this.autoGenerateMask();
        else
            this.createMask(points);
    }
        
    /// <summary>
    /// Five empty points: four corners plus the closing slot that getMask fills.
    /// </summary>
    public void autoGenerateMask()
    {
        System.Collections.Generic.List<Point> points = new System.Collections.Generic.List<Point>();
        points.Add(new Point());
        points.Add(new Point());
        points.Add(new Point());
        points.Add(new Point());
        points.Add(new Point());
        this.createMask(points);
    }
    /// <summary>
    /// Adopts the caller's list itself, so getMask writes into and returns that same list.
    /// </summary>
    public void createMask(System.Collections.Generic.List<Point> points)
    {        
        polygon = points;
    }
}

public static class UFILE
{
 
    /// <summary>
    /// Encodes the texture as PNG and destroys it, so the caller must not use the texture
    /// afterwards. The bytes go to one fixed file one level above Application.dataPath, replacing
    /// any earlier file.
    /// </summary>
    public static void UploadPNG(Texture2D tex) {
        byte[] bytes = tex.EncodeToPNG();
        Object.Destroy(tex);
        File.WriteAllBytes(Application.dataPath+"/../SavedScreen.png", bytes);
    }
}

public class UFormation
{
    public UFormation() {
    }
    
    /// <summary>
    /// Returns count consecutive entries of Data.leftEdgeCoordinates from a random start, or the
    /// whole list via copy() when count is at least its size. With 10 entries and a count of 3, the
    /// start is round(random(0, 7)), so 0..7, and the run never passes the end.
    /// </summary>
    public static List<Point> getFixedRangeFromArray(int count) {
        List<Point> coordinates = new List<Point>();
        
        int coordinates_size = Data.leftEdgeCoordinates.Count;
        
        if (count >= coordinates_size) {
            coordinates = Data.leftEdgeCoordinates.copy();
        } else {
            
            int start_idx = UMath.round(UMath.random(0,coordinates_size-count));
    
            for(int i=start_idx; i < start_idx+count; i++)
            {
                coordinates.Add(Data.leftEdgeCoordinates[i]);
            }
        }
        
        return coordinates;
    }
}

/// <summary>
/// Thin wrappers over Unity's Mathf and Random, plus geometry and layout helpers.
/// </summary>
public class UMath
{
    public UMath()
    {
    }
    
    public static float DEG_TO_RAD
    {
        get{return Mathf.Deg2Rad;}
    }
    
    public static float RAD_TO_DEG
    {
        get{return 57.29578f;}
    }
    
    public static float PI
    {
        get{return (Mathf.PI);}
    }
    
    public static float PI_2
    {
        get{return (Mathf.PI*2);}
    }
    
    public static float Infinity {
        get {return Mathf.Infinity;}   
    }
    
    /// <summary>
    /// One blend step: moves from toward to by fraction t, so from 0 to 10 with t 0.1 gives 1.
    /// </summary>
    public static float lerp(float from, float to, float t= 0.1f)
    {
        from = from +(to-from)*t;
                
        return from;
    }
    
    public static float log(float f)
    {
        return Mathf.Log(f);
    }
    
    public static float max(float a, float b)
    {
        return Mathf.Max(a,b);
    }
    
    /// <summary>
    /// Scans all values starting from the first; an empty argument list throws on values[0].
    /// </summary>
    public static float max(params float[] values)
    {
        float biggest = values[0];
        
        foreach( float value in values)
        {
            if (value > biggest)
                biggest = value;
        }
        
        return biggest;
    }
    
    public static float min(float a, float b)
    {
        return Mathf.Min(a,b);
    }
    
    public static float min(params float[] values)
    {
        float smallest = values[0];
        
        foreach( float value in values)
        {
            if (value < smallest)
                smallest = value;
        }
        
        return smallest;
    }
    
    public static float cos(float f)
    {
        return Mathf.Cos(f);
    }
    
    public static float sin(float f)
    {
        return Mathf.Sin(f);
    }
    
    public static float atan2(float y, float x)
    {
        return Mathf.Atan2(y,x);
    }
    
    public static int floor(float f)
    {
        return Mathf.FloorToInt(f);
    }
    
    public static int ceil(float f)
    {
        return Mathf.CeilToInt(f);
    }
    
    public static int toInt(float f)
    {
        return (int)f;
    }
    
    public static float sqrt(float f)
    {
        return Mathf.Sqrt(f);
    }
    
    public static float pow(float f, float p)
    {
        return Mathf.Pow(f,p);
    }
    
    public static int round(float f)
    {
        return Mathf.RoundToInt(f);
    }
    
    /// <summary>
    /// Same rounding as PH.roundDec: 2.345 with 1 place becomes round(23.45) / 10.
    /// </summary>
    public static float roundToXDecimalPlaces(float numIn, float decimalPlaces)
    {
        int divisor = (int)pow(10,decimalPlaces); 
        float numOut = round(numIn*divisor) / (float)divisor;
        
        return numOut;
    }
    
    public static float abs(float f)
    {
        return Mathf.Abs(f);
    }
    
    public static int abs(int f)
    {
        return Mathf.Abs(f);
    }
    
    public static float lengthBetweenTwoEdgesOfSquare(float l1, float l2)
    {
        return Mathf.Pow(Mathf.Pow(l1,2) + Mathf.Pow(l2,2),0.5f);
    }
    
    /// <summary>
    /// Updates one velocity axis for elapsed seconds. Acceleration takes precedence, and drag is
    /// applied only when acceleration is zero. Drag pulls toward zero without crossing it: velocity
    /// 5, drag 10 and elapsed 0.1 give 4, while 0.5 gives 0. A Max of 0 means no cap.
    /// </summary>
    public static float computeVelocity(float Velocity, float Acceleration, float Drag, float Max, float elapsed)
    {            
        if(Acceleration != 0)
        {
            Velocity += Acceleration * elapsed;
        }
        else if(Drag != 0)
        {            
            float drag = Drag * elapsed;
            if(Velocity - drag > 0)
                Velocity = Velocity - drag;
            else if(Velocity + drag < 0)
                Velocity += drag;
            else
                Velocity = 0;
        }
        if((Velocity != 0) && (Max != 0))
        {
            if(Velocity > Max)
                Velocity = Max;
            else if(Velocity < -Max)
                Velocity = -Max;
        }
        return Velocity;
    }
    
    /// <summary>
    /// Edges count as inside on all four sides.
    /// </summary>
    public static bool pointInFlxRect(float pointX, float pointY, FlxRect rect)
    {
        if(pointX >= rect.x && pointX <= rect.right 
            && pointY >= rect.y && pointY <= rect.bottom)
        {
            return true;
        }
        return false;
    }
    
    public static bool pointInCoordinates(float pointX, float pointY, float rectX, float rectY, float rectWidth, float rectHeight)
    {
        if(pointX >= rectX && pointX <= rectX+rectWidth && pointY >= rectY && pointY <= rectY+rectHeight)
            return true;
        return false;
    }
    
    /// <summary>
    /// Compares squared distance with the squared sum of the radii, which avoids a square root;
    /// circles that only touch count as overlapping.
    /// </summary>
    public static bool CircleOverlaps(float centerX1, float centerY1, float radius1, float centerX2, float centerY2, float radius2)
    {
        float dx = centerX1-centerX2;
        float dy = centerY1-centerY2;
        float totalRadiusSq = radius1+radius2;
        totalRadiusSq *= totalRadiusSq;
        return (dx*dx+dy*dy <= totalRadiusSq); //true if circles overlap
    }
    
    // true if circle1 contains circle2
    public static bool CircleContainsOtherCircle(float centerX1, float centerY1, float radius1, float centerX2, float centerY2, float radius2)
    {
        if (radius2 > radius1)
            return false;
        
        float dx = centerX1-centerX2;
        float dy = centerY1-centerY2;
        float totalRadiusSq = radius1 - radius2;
        totalRadiusSq *= totalRadiusSq;
        return (dx*dx+dy*dy <= totalRadiusSq);
    }
    
    /// <summary>
    /// Parametric segment intersection: ua and ub are the positions along each segment where the
    /// infinite lines meet. For (0,0)-(2,2) against (0,2)-(2,0), the denominator is -8 and a = b =
    /// -4, so ua = ub = 0.5 and the result is (1,1). The point comes from the recycle pool.
    /// </summary>
    public static Point intersectionPoint(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
    {
        float denominator = ((y4 - y3) * (x2 - x1)) - ((x4 - x3) * (y2 - y1));
        
        float a = ((x4 - x3) * (y1 - y3)) - ((y4 - y3) * (x1 - x3));
        float b = ((x2 - x1) * (y1 - y3)) - ((y2 - y1) * (x1 - x3));          
        
        // have the lines intersected?
        if (Mathf.Approximately(denominator, 0))
        {
            // lines are exactly parallel, or one or both are zero-length
            return null;
        }
        
        float ua = a/denominator;
        float ub = b/denominator;                    
        
        // if ua is in the range [0,1], the intersection lies within the first segment
        // if ub is in the range [0,1], the intersection lies within the second segment
        if (ua >= 0 && ua <= 1 && ub >= 0 && ub <= 1)
        {
            return Point.recycle(x1 + ua * (x2 - x1), y1 + ua * (y2 - y1));
        }
        
        // the segments do not intersect (but they might if they were extended to infinity)
        return null;
    }
    
    /// <summary>
    /// Same test as intersectionPoint, returning only whether the segments cross. Touching at an
    /// endpoint counts, because 0 and 1 are inclusive.
    /// </summary>
    public static bool isIntersection(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
    {
        float denominator = ((y4 - y3) * (x2 - x1)) - ((x4 - x3) * (y2 - y1));
        
        float a = ((x4 - x3) * (y1 - y3)) - ((y4 - y3) * (x1 - x3));
        float b = ((x2 - x1) * (y1 - y3)) - ((y2 - y1) * (x1 - x3));          
        
        // have the lines intersected?
        if (Mathf.Approximately(denominator, 0))
        {
            // lines are exactly parallel, or one or both are zero-length
            return false;
        }
        
        float ua = a/denominator;
        float ub = b/denominator;                    
        
        // if ua is in the range [0,1], the intersection lies within the first segment
        // if ub is in the range [0,1], the intersection lies within the second segment
        if (ua >= 0 && ua <= 1 && ub >= 0 && ub <= 1)
        {
            return true; // intersection happened
        }
        
        // the segments do not intersect (but they might if they were extended to infinity)
        return false;
    }
    
    
    /// <summary>
    /// Strict comparison: a difference exactly equal to precision is not equal.
    /// </summary>
    public static bool floatsEqual(float a, float b, float precision = 0.001f) {
        return Mathf.Abs(a-b) < precision;
    }
    
    
    public static float random()
    {
        return Random.value;
    }
    
    public static float random(float Range)
    {
        return Random.Range(0,Range);
    }
    
    public static float random (float Min, float Max)
    {
        return Random.Range(Min,Max);
    }
    
    public static float sign(float Num)
    {
        if (Num >= 0) 
            return 1; 
        else
            return -1;
    }
    
    /// <summary>
    /// Clamps value into -AbsMaxAndMin..AbsMaxAndMin.
    /// </summary>
    public static float limit(float value, float AbsMaxAndMin)
    {
        
        if (value > AbsMaxAndMin) 
        {
            value = AbsMaxAndMin;
        }
        
        if (value < -AbsMaxAndMin) {
            value = -AbsMaxAndMin;
        }
        return value;
    }
    
    public static float scaleclamp(float Arg0,float Arg1,float Arg2,float Arg3,float Arg4)
    {
        if (Arg4 > Arg3)
        {
            return Mathf.Max(Mathf.Min(Arg3 + (((Arg0 - Arg1) / (Arg2 - Arg1)) * (Arg4 - Arg3)),Arg4),Arg3);
        }
        else
        {
            return Mathf.Max(Mathf.Min(Arg3 + (((Arg0 - Arg1) / (Arg2 - Arg1)) * (Arg4 - Arg3)),Arg3),Arg4);
        }
    }
    
    /// <summary>
    /// Spreads sprites across leftEdge..rightEdge with equal whole-number gaps, counting each
    /// sprite's width times scaleX. The leftover fraction is split evenly between the two ends. For
    /// a range of 100 with widths 20 and 30, the gap is floor(50/3) = 16 with 2 left over, so the
    /// sprites start at +17 and +53, leaving 17 at each end.
    /// </summary>
    public static void distributeUnevenSpritesByX(System.Collections.Generic.List<FlxSprite> sprites, float leftEdge, float rightEdge)
    {
        int count = sprites.Count;    
        float range = rightEdge - leftEdge;
        
        float sum = 0;
        
        foreach(FlxSprite s in sprites)
        {
            sum += s.width*s.scaleX;
        }
        
        float spacing = (range - sum) / (count+1);
        float floorSpacing = floor(spacing);
        float remainderX = range - sum - (floorSpacing*(count+1));
        float leftPos = leftEdge+(remainderX*0.5f)+floorSpacing;
        
        foreach(FlxSprite s in sprites)
        {
            s.x = leftPos;
            leftPos+= s.width*s.scaleX+floorSpacing;
        }
    }
    
    /// <summary>
    /// Same layout as the FlxSprite overload, applied to buttons.
    /// </summary>
    public static void distributeUnevenSpritesByX(System.Collections.Generic.List<Flixel.Button> sprites, float leftEdge, float rightEdge)
    {
        int count = sprites.Count;    
        float range = rightEdge - leftEdge;
        
        float sum = 0;
        
        foreach(Flixel.Button s in sprites)
        {
            sum += s.width*s.scaleX;
        }
        
        float spacing = (range - sum) / (count+1);
        float floorSpacing = floor(spacing);
        float remainderX = range - sum - (floorSpacing*(count+1));
        float leftPos = leftEdge+(remainderX*0.5f)+floorSpacing;
        
        foreach(Flixel.Button s in sprites)
        {
            s.x = leftPos;
            leftPos+= s.width*s.scaleX+floorSpacing;
        }
    }
    
    public static float logx(float val, float baseN = 10)
    {
        return Mathf.Log(val)/Mathf.Log(baseN);
    }
}

public class URLs
{	
	public URLs()
    {
	}
    
    /// <summary>
    /// Mutable at runtime; openSponsor reads whatever value it holds at the time of the call.
    /// </summary>
    public static string sponsorLink = "https://sponsor.com";

    public static void openMitefenSite()
    {
        openURL("https://twitter.com/example_dev");   
    }
    
    public static void openLanranixSite()
    {
        openURL("https://www.facebook.com/example.artist");   
    }
    
    public static void openRalviliaSite()
    {
        openURL("https://www.facebook.com/example.musician");   
    }

    public static void openFacebook()
    {
        openURL("https://www.facebook.com/example.studio");   
    }
    
    public static void openTwitter()
    {
        openURL("https://twitter.com/example_dev");   
    }
    
    public static void openMoreGames()
    {
        openURL("https://moregames.com");   
    }
    
    public static void openSponsor()
    {
        openURL(sponsorLink);   
    }
    
    public static void openSponsorshipEmail()
    {
        openURL("https://mail.google.com/mail/?view=cm&fs=1&to=sponsorship@studio.example&su=TeltaVan Sponsorship");   
    }
    
    public static void submitMochiScores(int totalScore)
    {
    }
    
	/// <summary>
	/// Logs the address to the console and then asks Unity to open it in the platform's browser.
	/// </summary>
	public static void openURL(string URL) 
    {
        Debug.Log(URL);
        Application.OpenURL(URL);	
	}
}
