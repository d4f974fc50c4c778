/*
 * Builds a nine-fielder layout around a batsman and reports the three widest angular gaps in it.
 * The public GetFieldSetup stores the input flags and takes a formation from the
 * FieldSetupCombination made in Awake. It passes that formation to FindingGapRegions, which
 * jitters the points, turns each into an angle around the batsman, and moves one fielder from the
 * most crowded 60-degree band onto the shot angle when nothing covers it. Fielder locations,
 * stored flags and band counts are shared fields, so Awake must run first and each call depends on
 * the last stored flags. The remaining public methods forward an index to the combination object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FieldPosSetUpController : MonoBehaviour, IFieldSetup
{
    private List<int> fieldersOfMaxDensity;
    public FieldingPosition fieldPosition;
    private FieldSetupCombination fsCombo;
    /// <summary>
    /// Holds nine entries. After SortFielderLocations they are in ascending angle order, and the
    /// indexes in fieldersOfMaxDensity refer to that order.
    /// </summary>
    private FielderLocation[] fielderLocations;
    private FieldSetupOutput fieldSetupOutput;

    /// <summary>
    /// Kept as fields because FindingGapRegions, which is public, reads them rather than taking
    /// them as arguments.
    /// </summary>
    private int shotAngles;
    private bool isPowerPlay;
    private bool isAggressive;
    /// <summary>
    /// Fielder counts per 60-degree band: index 0 covers 0 up to 60, and index 5 covers 300 up to
    /// 360.
    /// </summary>
    int[] densityByRegion = new int[6];

    private void Awake()
    {
        fielderLocations = new FielderLocation[9];
        // fieldPosition must be assigned before Awake, because the combination object is built
        // from it here.
        fsCombo = new FieldSetupCombination(fieldPosition);
    }

    private void GetFieldSetup(bool isPowerPlay, bool isAggressive, int shotAngles, bool isPacer)
    {
        Vector2[] fsCoordinates = new Vector2[9];
        this.shotAngles = shotAngles;
        this.isPowerPlay = isPowerPlay; this.isAggressive = isAggressive;

        // Every flag combination falls into one of these four branches, and each one takes the
        // formation from GetGollyFormation.
        if ((isPowerPlay || isAggressive) && isPacer)
        {
            fsCoordinates = fsCombo.GetGollyFormation();
        }
        else if (!isPowerPlay && !isAggressive && isPacer)
        {
            fsCoordinates = fsCombo.GetGollyFormation();
        }
        else if ((isPowerPlay || isAggressive)&& !isPacer)
        {
            fsCoordinates = fsCombo.GetGollyFormation();
        } 
        else if(!isPowerPlay && !isAggressive && !isPacer)
        {
            fsCoordinates = fsCombo.GetGollyFormation();
        }
        

        var gapRegions = FindingGapRegions(fsCoordinates);
        fieldSetupOutput = new FieldSetupOutput();
        fieldSetupOutput.fielderPositions = new Vector2[9];
        // fielderLocations has been re-sorted by angle, so the output positions come out in angle
        // order, not in formation order.
        for (int index = 0; index < 9; index++)
        {
            fieldSetupOutput.fielderPositions[index] = fielderLocations[index].fielderPosition;
        }
        fieldSetupOutput.gapRegions = gapRegions;
    }

    public Vector2[] FindingGapRegions(Vector2[] coordinate)
    {
        Vector2 initialLine = new Vector2(0, 1);
        Vector2 batsmanLocation = new Vector2(6.2f, 0.2f);

        // FindingGapRegions changes the caller's array in place, adding between 0 and 0.2 to each
        // x and y.
        for (int index = 0; index < 9; index++)
        {
            double x = Random.Range(0.0f, 0.2f);
            double y = Random.Range(0.0f, 0.2f);
            coordinate[index].x += (float)x;
            coordinate[index].y += (float)y;
        }
        
        for (int index = 0; index < coordinate.Length; index++)
        {
            var fieldVector = coordinate[index] - batsmanLocation;
            // Vector2.Angle gives an unsigned 0–180. Points right of the batsman are flipped to
            // 360 minus that, so angles run counterclockwise from straight up: direction (-1,0)
            // gives 90 and (1,0) gives 270.
            var angle = Vector2.Angle(initialLine, fieldVector);
            if (coordinate[index].x > batsmanLocation.x)
            {
                angle = 360 - angle;
            }

            var fielderLocation = new FielderLocation();
            fielderLocation.fielderPosition = coordinate[index];
            fielderLocation.angleFromBatsman = angle;
            fielderLocations[index] = fielderLocation;
        }

        //------ Define gap between fielders

        if (!HasExistingFielder(shotAngles))
        {
            // Sorting also recomputes densityByRegion, which FindMaxDensityRegion depends on.
            SortFielderLocations();
            FindMaxDensityRegion();
            var irandom = Random.Range(0, fieldersOfMaxDensity.Count);
            // If the densest band has no fielders, Random.Range(0, 0) returns 0, so the first
            // fielder is moved.
            var relocateIndex = fieldersOfMaxDensity.Count > 0 ? fieldersOfMaxDensity[irandom] : irandom;
            fielderLocations[relocateIndex] = SetPositionInShotAngle(shotAngles, isAggressive, isPowerPlay);
        }

        // Sorted again so the moved fielder takes its place in angle order.
        SortFielderLocations();

        float[] angleArray = new float[11];
        for (int index = 0; index < 9; index++)
        {
            angleArray[index] = fielderLocations[index].angleFromBatsman;
        }
        // 90 and 270 are fixed boundary angles. HasExistingFielder treats shots within 8 degrees
        // of them as already covered.
        angleArray[9] = 90;
        angleArray[10] = 270;
        System.Array.Sort(angleArray);

        int[] angleDeviation = new int[11];
        // Wrap-around gap from the largest angle to the smallest. For example, 300 and 20 give 360
        // - 300 + 20 = 80.
        angleDeviation[0] = (int)(360 - angleArray[10] + angleArray[0]);
        for (int index = 1; index < 11; index++)
        {
            angleDeviation[index] = (int)(angleArray[index] - angleArray[index - 1]);
        }

        int[] sortIndexesDeviation = new int[11];
        for (int index = 0; index < sortIndexesDeviation.Length; index++)
        {
            sortIndexesDeviation[index] = angleDeviation[index];
        }
        System.Array.Sort(sortIndexesDeviation);

        Vector2[] locations = new Vector2[3];
        for (int index = 10; index > 7; index--)
        {
            Vector2 coordinatePoint = new Vector2();
            // IndexOf returns the first gap with this size. Overwriting it with int.MinValue makes
            // an equal-sized later gap resolve to its own index.
            var coordinateIndex = System.Array.IndexOf(angleDeviation, sortIndexesDeviation[index]);
            angleDeviation[coordinateIndex] = int.MinValue;

            // Gap i lies between angleArray[i-1] and angleArray[i]. Gap 0 is the wrap-around one,
            // from angleArray[10] to angleArray[0].
            if (coordinateIndex > 0)
            {
                coordinatePoint.x = angleArray[coordinateIndex - 1];
                coordinatePoint.y = angleArray[coordinateIndex];
            }

            else
            {
                coordinatePoint.x = angleArray[10];
                coordinatePoint.y = angleArray[0];
            }
            // Each result holds the start angle in x and the end angle in y, with the largest gap
            // first.
            locations[10 - index] = coordinatePoint;
        }

        return locations;
    }

    /// <summary>
    /// The fielder check compares plain differences with no wrap at 360, so 355 and 5 count as 350
    /// apart.
    /// </summary>
    bool HasExistingFielder(float requiredAngle)
    {
        if (requiredAngle > 262 && requiredAngle < 278)
        {
            return true;
        }

        if (requiredAngle > 82 && requiredAngle < 98)
        {
            return true;
        }

        bool fldrFound = false;
        for (int index = 0; index < 9; index++)
        {
            if (System.Math.Abs(fielderLocations[index].angleFromBatsman - requiredAngle) < 15.1f)
            {
                fldrFound = true;
                break;
            }
        }

        return fldrFound;
    }

    FielderLocation SetPositionInShotAngle(int shotAngles, bool isAggressive, bool isPowerPlay)
    {
        // The integer Random.Range excludes its maximum, so (22, 23) always gives 22, (15, 23)
        // gives 15–22 and (28, 33) gives 28–32.
        int distance;

        if (isAggressive || isPowerPlay)
        {
            if (shotAngles > 165 && shotAngles < 195)
            {
                distance = Random.Range(22, 23);
            }
            else if (shotAngles > 180)
            {
                distance = Random.Range(15, 23);
            }
            else
            {
                distance = Random.Range(15, 23);
            }
        }
        else
        {
            distance = Random.Range(28, 33);
        }


        // Shifts the shot angle by 90 for cos/sin and converts it to radians with 0.0174532925 per
        // degree. For example, shot 30 at distance 30 gives 120°, x = -15 + 6 = -9 and y ≈ 25.98.
        var requredAngle = shotAngles + 90;
        Vector2 relocatePosition;

        if (requredAngle > 180)
        {
            relocatePosition = new Vector2(distance * Mathf.Cos(requredAngle * 0.0174532925f), distance * Mathf.Sin(requredAngle * 0.0174532925f));
                                           
        }
        else if (requredAngle > 165 && requredAngle < 195)
        {
            relocatePosition = new Vector2((distance * Mathf.Cos(requredAngle * 0.0174532925f)),                                            distance * Mathf.Sin(requredAngle * 0.0174532925f));
        }
        else
        {
            // The x offset of 6 is added only when requredAngle is 165 or below.
            relocatePosition = new Vector2(distance * Mathf.Cos(requredAngle * 0.0174532925f) + 6,
                                           distance * Mathf.Sin(requredAngle * 0.0174532925f));
        }

        // The stored angle is the shot angle itself, not recomputed from the new position.
        return new FielderLocation()
        {
            fielderPosition = relocatePosition,
            angleFromBatsman = shotAngles
        };
    }

    void FindMaxDensityRegion()
    {
        fieldersOfMaxDensity = new List<int>();

        int maxFielderCount = densityByRegion.Max();
        // On a tie, IndexOf picks the lowest-numbered band with the top count.
        int region = System.Array.IndexOf(densityByRegion, maxFielderCount);

        for (int index = 0; index < 9; index++)
        {
            float angle = fielderLocations[index].angleFromBatsman;
            if (angle >= region * 60 && angle < region * 60 + 60)
            {
                fieldersOfMaxDensity.Add(index);
            }
        }
    }

    void SortFielderLocations()
    {
        System.Array.Sort(fielderLocations, delegate (FielderLocation x, FielderLocation y)
        {
            if (x.angleFromBatsman > y.angleFromBatsman) return 1;
            else if (x.angleFromBatsman < y.angleFromBatsman) return -1;
            else return 0;
        });

        CalculateFielderDensity();
    }

    void CalculateFielderDensity()
    {
        int itr = 0;

        densityByRegion = new int[6];

        for (int index = 0; index < 360; index = index + 60)
        {
            // Relies on ascending order. itr is shared across bands, so each fielder is counted
            // once, and the first fielder outside a band stops that band without being skipped.
            for (; itr < 9; itr++)
            {
                if (fielderLocations[itr].angleFromBatsman >= index && fielderLocations[itr].angleFromBatsman < index + 60)
                {
                    densityByRegion[index / 60] += 1;
                }

                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs the full setup and returns the output it stored in fieldSetupOutput.
    /// </summary>
    public FieldSetupOutput GetFieldSetup(FieldSetupInput fieldingConfig)
    {

        GetFieldSetup(fieldingConfig.isPowerPlay, fieldingConfig.isAggressive, fieldingConfig.shotAngles, fieldingConfig.isPacer);
        return fieldSetupOutput;
    }

   /// <summary>
   /// These three methods only pass the index on to the combination object.
   /// </summary>
   public Vector2[] GetAggresiveSetup(int index)
    {
        return fsCombo.GetAggressiveSetup(index);
    }

    public Vector2[] GetDefensiveSetup(int index)
    {
        return fsCombo.GetDefesnisveSetup(index);
    }

    public Vector2[] GetNormalSetup(int index)
    {
        return fsCombo.GetNormalSetup(index);
    }
}
