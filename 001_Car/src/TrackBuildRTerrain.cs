/*
 * Flattens and blends a Unity terrain heightmap under a track, and also drops a track's points
 * onto the terrain. Both MergeTerrain overloads rasterise the sampled track into a scratch height
 * grid. Each segment between stored samples is swept in small steps: a cross-section line writes
 * road heights, and two side bands blend toward the original terrain through the track's merge
 * curve. A final pass fills small gaps from neighbouring cells and writes the whole heightmap back
 * in one call. ConformTrack reads heights the other way, moving points and forward control points
 * before the track rebuilds its curves, while ResetTerrain raises every sample to full height.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Stateless: every method reads the terrain and track it is given and writes its result straight
/// back, so the calls do not depend on one another.
/// </summary>
public class TrackBuildRTerrain {
	/// <summary>
	/// Merges the whole track. Bounds gather only curves that have a holder, but every curve's
	/// samples are rasterised.
	/// </summary>
	public static void MergeTerrain(TrackBuildRTrack track, Terrain terrain) {
		var data = terrain.terrainData;
		int terrainWidth = data.heightmapWidth; int terrainHeight = data.heightmapHeight;

		// Dividing the terrain's world Y by the vertical heightmap scale puts the terrain's own
		// lift in normalised units, so it can be subtracted from track heights that are scaled by
		// 1 / terrain height.
		float heightScale = terrain.terrainData.heightmapScale.y;
		float terrainHeightOffset = terrain.transform.position.y / heightScale;

		var terrainScale = data.heightmapScale;
		float trackAccuracy = track.terrainAccuracy;
		float trackMargin = track.terrainMergeMargin;
        // Added to every sampled point below, because samples are relative to the track transform.
        // Only Y is set here, since X and Z get the track offset inside each index formula.
        float trackOffsetY = track.transform.position.y;


        // Original heights, indexed [z, x] as GetHeights returns them. The merge bands blend from
        // these, and cells left untouched fall back to them.
        var terrainHeights = data.GetHeights(0, 0, terrainWidth, terrainHeight);

		// newHeights is the output. In fillHeights a 0 means the cell was never written.
		// heightSpotSearch holds 1 for cells covered by the road surface, so the blend bands
		// cannot overwrite them.
		var newHeights = new float[terrainWidth, terrainHeight];
		var fillHeights = new float[terrainWidth, terrainHeight];
		var heightSpotSearch = new int[terrainWidth, terrainHeight];

        // Starts as a zero-size box at the origin, and Encapsulate grows it around each renderer's
        // bounds.
        Bounds size = new Bounds();

        int curves = track.numberOfCurves;
        for (int i = 0; i < curves; i++) {
            var curve = track[i];
            if (curve.holder == null) continue;

            var renderers = curve.holder.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers) {
                size.Encapsulate(r.bounds);
            }
        }

        Vector3 trackOffset = track.transform.position - terrain.transform.position;
        // The X and Z factors are bounds size over terrain size. In each index formula below the
        // bounds size cancels, leaving (position relative to terrain) / terrain width *
        // heightmapWidth. For example, 500 units in on a 1000-unit terrain with a 513-sample
        // heightmap gives 256.5, which RoundToInt makes 256. The Y factor turns world heights into
        // fractions of the terrain height.
        Vector3 heightScaleProportion = new Vector3(size.size.x / data.size.x, 1f / terrain.terrainData.size.y, size.size.z / data.size.z);

        float mergeWidth = track.terrainMergeWidth;

        AnimationCurve curveMerge = track.mergeCurve;

        // The smallest horizontal spacing between heightmap samples, which sets how finely each
        // segment is stepped.
        float minSize = Mathf.Min(terrainScale.x, terrainScale.z);
        Vector3 offset = new Vector3(0f, trackOffsetY, 0f);
        for (int t = 0; t < curves; t++) {
			TrackBuildRPoint curve = track[t];
			// storedPointSize samples give storedPointSize - 1 segments, each running from sample
			// i to i + 1.
			int curveEndIndex = curve.storedPointSize;

            for (int i = 0; i < curveEndIndex - 1; i++) {
				Vector3 curvePoint = curve.sampledPoints[i] + offset;
				Vector3 nextCurvePoint = curve.sampledPoints[i + 1] + offset;
				Vector3 heading = curve.sampledTrackCrosses[i];
				Vector3 nextHeading = curve.sampledTrackCrosses[i + 1];
				float width = curve.sampledWidths[i] * trackMargin;
				float nextWidth = curve.sampledWidths[i + 1] * trackMargin;

				// The outer corners of the segment, widened by the merge band. Their heights
				// become h1 to h4 for the left and right edges.
				Vector3 leftPoint = curvePoint - heading * (width + mergeWidth);
				Vector3 rightPoint = curvePoint + heading * (width + mergeWidth);

				Vector3 nextLeftPoint = nextCurvePoint - nextHeading * (nextWidth + mergeWidth);
				Vector3 nextRightPoint = nextCurvePoint + nextHeading * (nextWidth + mergeWidth);

				// Crowns lose terrainAccuracy, the same amount taken off the edge heights, so the
				// whole cut sits that far below the road.
				float curveCrown = curve.sampledCrowns[i] - trackAccuracy;
				float nextCurveCrown = curve.sampledCrowns[i + 1] - trackAccuracy;

				float trackLength = (Vector3.Distance(leftPoint, nextLeftPoint) * 1.8f);
				float trackWidth = (Vector3.Distance(rightPoint, nextRightPoint) * 1.8f);

				// Edge lengths are inflated by 1.8 and the step is cut to an eighth, so
				// consecutive cross-sections overlap. With 2-unit sample spacing and a 10-unit
				// edge, trackPixelsLength is 18 and fillStep is 2 / 18 * 0.125, about 0.0139,
				// which draws roughly 72 cross-sections for the segment.
				float trackPixelsLength = Mathf.Max(trackLength, trackWidth);
				float fillStep = (minSize / trackPixelsLength) * 0.125f;

				// Edge heights in normalised heightmap units: world height minus terrainAccuracy,
				// divided by terrain height, minus the terrain's own offset.
				float h1 = (((leftPoint.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);
				float h2 = (((rightPoint.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);
				float h3 = (((nextLeftPoint.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);
				float h4 = (((nextRightPoint.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);

                // step starts at 0 and stops short of 1, since the next segment begins at its own
                // sample.
                for (float step = 0f; step < 1f; step += fillStep) {
                    Vector3 sp = Vector3.Lerp(curvePoint, nextCurvePoint, step);
                    Vector3 sph = Vector3.Lerp(heading, nextHeading, step);
                    float spw = Mathf.Lerp(width, nextWidth, step);
                    float spc = Mathf.Lerp(curveCrown, nextCurveCrown, step);
                    float fhl = Mathf.Lerp(h1, h3, step);
                    float fhr = Mathf.Lerp(h2, h4, step);

                    // pl and pr are the road edges at this step, without the merge band, which is
                    // rasterised separately below.
                    Vector3 pl = sp - (sph * (spw));
                    Vector3 pr = sp + (sph * (spw));

                    int plx = Mathf.RoundToInt((pl.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
                    int plz = Mathf.RoundToInt((pl.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

                    int prx = Mathf.RoundToInt((pr.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
                    int prz = Mathf.RoundToInt((pr.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

                    int xxxL = plx - prx;
                    int xxxZ = plz - prz;

                    // The sample count is the product of the two pixel spans, not the longer one,
                    // so diagonal lines are sampled densely. A line spanning 10 by 3 cells gets 30
                    // samples, and a flat 10-cell line gets 10. Max with 1 keeps one sample when
                    // both ends land in the same cell.
                    int lineLength = Mathf.Max(Mathf.Abs(xxxL), 1) * Mathf.Max(Mathf.Abs(xxxZ), 1);


					for (int i2 = 0; i2 < lineLength; i2++) {
						var sr = (float)i2 / lineLength;

						int xx = (Mathf.RoundToInt(Mathf.Lerp(plx, prx, sr)));
						int yy = (Mathf.RoundToInt(Mathf.Lerp(plz, prz, sr)));

						// Samples off the heightmap are skipped rather than clamped, so track
						// beyond the terrain leaves it unchanged.
						if (xx < 0 || yy < 0 || xx >= terrainWidth || yy >= terrainHeight) continue;

						// Sine of sr * π is 0 at both edges and 1 midway, lifting the centre by
						// spc / heightScale. For example, a crown of 0.3 on a 600-unit scale
						// raises the middle by 0.0005.
						float crownPos = Mathf.Sin(sr * Mathf.PI) * spc / heightScale;
						float value = Mathf.Lerp(fhl, fhr, sr) + crownPos;

						var pp = heightSpotSearch[yy, xx];
						// On first touch the value is taken outright. After that, overlapping
						// cross-sections can only lower it, so where segments or curves cross, the
						// lowest surface wins.
						if (pp == 0 || fillHeights[yy, xx] > value) {
							fillHeights[yy, xx] = value;
						}
						// Marks the cell as road so that neither blend band writes to it
						// afterwards.
						heightSpotSearch[yy, xx] = 1;
					}

					// The left band runs from mergeWidth outside the edge (sr = 0) inward to the
					// edge pl (sr nearing 1).
					Vector3 plm = pl - (sph * mergeWidth);

					int plmx = Mathf.RoundToInt((plm.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
					int plmz = Mathf.RoundToInt((plm.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

					int ptlx = Mathf.RoundToInt((pl.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
					int ptlz = Mathf.RoundToInt((pl.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

					int mxxxL = plmx - ptlx;
					int mxxxZ = plmz - ptlz;

					int mlineLength = Mathf.Max(Mathf.Abs(mxxxL), 1) * Mathf.Max(Mathf.Abs(mxxxZ), 1);


					for (int i2 = 0; i2 < mlineLength; i2++) {
						var sr = (float)i2 / mlineLength;

						int xx = (Mathf.RoundToInt(Mathf.Lerp(plmx, ptlx, sr)));
						int yy = (Mathf.RoundToInt(Mathf.Lerp(plmz, ptlz, sr)));

						if (xx < 0 || yy < 0 || xx >= terrainWidth || yy >= terrainHeight) continue;

						// The merge curve maps position across the band to a blend weight: 0 keeps
						// the original terrain, and 1 reaches the edge height fhl.
						float percent = curveMerge.Evaluate(sr);

						float targetHeight = Mathf.Lerp(terrainHeights[yy, xx], fhl, percent);

                        int filled = heightSpotSearch[yy, xx];
                        float storedHeight = fillHeights[yy, xx];

                        float min = Mathf.Abs(storedHeight - fhl);
                        float targetMin = Mathf.Abs(targetHeight - fhl);

                        // A band cell is written only if it is not road and the new target is
                        // closer to the edge height than what is stored. An unwritten cell holds
                        // 0, so the target is compared against 0. Where bands overlap, the value
                        // nearer the road wins.
                        if (targetMin < min && filled == 0) {
							fillHeights[yy, xx] = targetHeight;
						}
					}

					// Mirrors the left band on the right side, blending toward fhr instead.
					Vector3 prm = pr + (sph * mergeWidth);

					int prmx = Mathf.RoundToInt((prm.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
					int prmz = Mathf.RoundToInt((prm.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

					int ptrx = Mathf.RoundToInt((pr.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
					int ptrz = Mathf.RoundToInt((pr.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

					int mxxxR = prmx - ptrx;
					int mxxzR = prmz - ptrz;

					int mlineLengthR = Mathf.Max(Mathf.Abs(mxxxR), 1) * Mathf.Max(Mathf.Abs(mxxzR), 1);


					for (int i2 = 0; i2 < mlineLengthR; i2++) {
						var sr = (float)i2 / mlineLengthR;

						int xx = (Mathf.RoundToInt(Mathf.Lerp(prmx, ptrx, sr)));
						int yy = (Mathf.RoundToInt(Mathf.Lerp(prmz, ptrz, sr)));

						if (xx < 0 || yy < 0 || xx >= terrainWidth || yy >= terrainHeight) continue;

						float percent = curveMerge.Evaluate(sr);

						float targetHeight = Mathf.Lerp(terrainHeights[yy, xx], fhr, percent);

						int filled = heightSpotSearch[yy, xx];
						float storedHeight = fillHeights[yy, xx];

						float min = Mathf.Abs(storedHeight - fhr);
						float targetMin = Mathf.Abs(targetHeight - fhr);

						if (targetMin < min && filled == 0) {
							fillHeights[yy, xx] = targetHeight;
						}
					}
                }
            }
        }

        // Gap pass, where a 0 in fillHeights counts as unwritten. An interior cell with at least
        // two non-zero 4-neighbours takes their average, which closes pinholes between rasterised
        // lines: neighbours 0.30 and 0.32 plus two zeros give 0.31. Averages read fillHeights
        // rather than newHeights, so filled gaps never feed each other. Border cells and sparse
        // cells keep the original height.
        for (int i = 0; i < terrainWidth; i++) {
            for (int j = 0; j < terrainHeight; j++) {
                bool inrange = i > 0 && i < terrainWidth - 1 && j > 0 && j < terrainHeight - 1;

                if (fillHeights[i, j] == 0) {
                    int filledSpots = 0;

                    if(inrange) {
						filledSpots += (fillHeights[i + 1, j] == 0) ? 0 : 1;
						filledSpots += (fillHeights[i - 1, j] == 0) ? 0 : 1;
						filledSpots += (fillHeights[i, j + 1] == 0) ? 0 : 1;
						filledSpots += (fillHeights[i, j - 1] == 0) ? 0 : 1;
					}

					if (filledSpots > 1) {
						float heightSum = 0;
						heightSum += (fillHeights[i + 1, j] == 0) ? 0 : fillHeights[i + 1, j];
						heightSum += (fillHeights[i - 1, j] == 0) ? 0 : fillHeights[i - 1, j];
						heightSum += (fillHeights[i, j + 1] == 0) ? 0 : fillHeights[i, j + 1];
						heightSum += (fillHeights[i, j - 1] == 0) ? 0 : fillHeights[i, j - 1];
						newHeights[i, j] = (heightSum / filledSpots);
					} else {
						newHeights[i, j] = terrainHeights[i, j];
					}
				} else {
					newHeights[i, j] = fillHeights[i, j];
				}
			}
		}
		// SetHeights replaces the whole heightmap at once, and the same data object is then
		// assigned back to the terrain.
		data.SetHeights(0, 0, newHeights);
		terrain.terrainData = data;
	}

    /// <summary>
    /// Merges one curve only. Bounds come from this curve's holder alone, and the bounds size
    /// cancels in the index formulas anyway.
    /// </summary>
    public static void MergeTerrain(TrackBuildRTrack track, Terrain terrain, TrackBuildRPoint curve) {
        var data = terrain.terrainData;
        int terrainWidth = data.heightmapWidth; int terrainHeight = data.heightmapHeight;

        float heightScale = terrain.terrainData.heightmapScale.y;
        float terrainHeightOffset = terrain.transform.position.y / heightScale;

        var terrainScale = data.heightmapScale;
        float trackAccuracy = track.terrainAccuracy;
        float trackMargin = track.terrainMergeMargin;

        var terrainHeights = data.GetHeights(0, 0, terrainWidth, terrainHeight);

        var newHeights = new float[terrainWidth, terrainHeight];
        var fillHeights = new float[terrainWidth, terrainHeight];
        var heightSpotSearch = new int[terrainWidth, terrainHeight];

        Bounds size = new Bounds();

        if (curve.holder != null) {
            var renderers = curve.holder.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers) {
                size.Encapsulate(r.bounds);
            }
        }

        Vector3 trackOffset = track.transform.position - terrain.transform.position;
        Vector3 heightScaleProportion = new Vector3(size.size.x / data.size.x, 1f / terrain.terrainData.size.y, size.size.z / data.size.z);

        float mergeWidth = track.terrainMergeWidth;

        AnimationCurve curveMerge = track.mergeCurve;

        float minSize = Mathf.Min(terrainScale.x, terrainScale.z);

		int curveEndIndex = curve.storedPointSize;

		// A fresh heightSpotSearch marks only this curve's cells as road, so its bands may reshape
		// ground under other curves.
		for (int i = 0; i < curveEndIndex - 1; i++) {
			Vector3 curvePoint = curve.sampledPoints[i];
			Vector3 nextCurvePoint = curve.sampledPoints[i + 1];
			Vector3 heading = curve.sampledTrackCrosses[i];
			Vector3 nextHeading = curve.sampledTrackCrosses[i + 1];
			float width = curve.sampledWidths[i] * trackMargin;
			float nextWidth = curve.sampledWidths[i + 1] * trackMargin;

			Vector3 leftPoint = curvePoint - heading * (width + mergeWidth);
			Vector3 rightPoint = curvePoint + heading * (width + mergeWidth);

			Vector3 nextLeftPoint = nextCurvePoint - nextHeading * (nextWidth + mergeWidth);
			Vector3 nextRightPoint = nextCurvePoint + nextHeading * (nextWidth + mergeWidth);

			float curveCrown = curve.sampledCrowns[i] - trackAccuracy;
			float nextCurveCrown = curve.sampledCrowns[i + 1] - trackAccuracy;

			float trackLength = (Vector3.Distance(leftPoint, nextLeftPoint) * 1.8f);
			float trackWidth = (Vector3.Distance(rightPoint, nextRightPoint) * 1.8f);

			float trackPixelsLength = Mathf.Max(trackLength, trackWidth);
			float fillStep = (minSize / trackPixelsLength) * 0.125f;

			// Samples are used as stored, and the track's world Y is added into h1 to h4 instead.
			// This gives the same edge heights as adding it to every point.
			float h1 = (((leftPoint.y + track.transform.position.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);
			float h2 = (((rightPoint.y + track.transform.position.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);
			float h3 = (((nextLeftPoint.y + track.transform.position.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);
			float h4 = (((nextRightPoint.y + track.transform.position.y - trackAccuracy) * heightScaleProportion.y) - terrainHeightOffset);

			for (float step = 0f; step < 1f; step += fillStep) {
				Vector3 sp = Vector3.Lerp(curvePoint, nextCurvePoint, step);
				Vector3 sph = Vector3.Lerp(heading, nextHeading, step);
				float spw = Mathf.Lerp(width, nextWidth, step);
				float spc = Mathf.Lerp(curveCrown, nextCurveCrown, step);
				float fhl = Mathf.Lerp(h1, h3, step);
				float fhr = Mathf.Lerp(h2, h4, step);

				Vector3 pl = sp - (sph * (spw));
				Vector3 pr = sp + (sph * (spw));

				int plx = Mathf.RoundToInt((pl.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				int plz = Mathf.RoundToInt((pl.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				int prx = Mathf.RoundToInt((pr.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				int prz = Mathf.RoundToInt((pr.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				int xxxL = plx - prx;
				int xxxZ = plz - prz;

				int lineLength = Mathf.Max(Mathf.Abs(xxxL), 1) * Mathf.Max(Mathf.Abs(xxxZ), 1);


				// Road cross-section with the same rules as the whole-track merge: the lowest
				// value wins, and cells are marked as road.
				for (int i2 = 0; i2 < lineLength; i2++) {
					var sr = (float)i2 / lineLength;

					int xx = (Mathf.RoundToInt(Mathf.Lerp(plx, prx, sr)));
					int yy = (Mathf.RoundToInt(Mathf.Lerp(plz, prz, sr)));

					if (xx < 0 || yy < 0 || xx >= terrainWidth || yy >= terrainHeight) continue;

					float crownPos = Mathf.Sin(sr * Mathf.PI) * spc / heightScale;
					float value = Mathf.Lerp(fhl, fhr, sr) + crownPos;

					var pp = heightSpotSearch[yy, xx];
					if (pp == 0 || fillHeights[yy, xx] > value) {
						fillHeights[yy, xx] = value;
					}
					heightSpotSearch[yy, xx] = 1;
				}

				Vector3 plm = pl - (sph * mergeWidth);

				int plmx = Mathf.RoundToInt((plm.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				int plmz = Mathf.RoundToInt((plm.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				int ptlx = Mathf.RoundToInt((pl.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				int ptlz = Mathf.RoundToInt((pl.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				int mxxxL = plmx - ptlx;
				int mxxxZ = plmz - ptlz;

				int mlineLength = Mathf.Max(Mathf.Abs(mxxxL), 1) * Mathf.Max(Mathf.Abs(mxxxZ), 1);


				// Left band, blended by the merge curve and written only where it moves the cell
				// closer to fhl.
				for (int i2 = 0; i2 < mlineLength; i2++) {
					var sr = (float)i2 / mlineLength;

					int xx = (Mathf.RoundToInt(Mathf.Lerp(plmx, ptlx, sr)));
					int yy = (Mathf.RoundToInt(Mathf.Lerp(plmz, ptlz, sr)));

					if (xx < 0 || yy < 0 || xx >= terrainWidth || yy >= terrainHeight) continue;

					float percent = curveMerge.Evaluate(sr);

					float targetHeight = Mathf.Lerp(terrainHeights[yy, xx], fhl, percent);

					int filled = heightSpotSearch[yy, xx];
					float storedHeight = fillHeights[yy, xx];

					float min = Mathf.Abs(storedHeight - fhl);
					float targetMin = Mathf.Abs(targetHeight - fhl);

					if (targetMin < min && filled == 0) {
						fillHeights[yy, xx] = targetHeight;
					}
				}

				Vector3 prm = pr + (sph * mergeWidth);

				int prmx = Mathf.RoundToInt((prm.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				int prmz = Mathf.RoundToInt((prm.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				int ptrx = Mathf.RoundToInt((pr.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				int ptrz = Mathf.RoundToInt((pr.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				int mxxxR = prmx - ptrx;
				int mxxzR = prmz - ptrz;

				int mlineLengthR = Mathf.Max(Mathf.Abs(mxxxR), 1) * Mathf.Max(Mathf.Abs(mxxzR), 1);


				// Right band, blended toward fhr under the same rule.
				for (int i2 = 0; i2 < mlineLengthR; i2++) {
					var sr = (float)i2 / mlineLengthR;

					int xx = (Mathf.RoundToInt(Mathf.Lerp(prmx, ptrx, sr)));
					int yy = (Mathf.RoundToInt(Mathf.Lerp(prmz, ptrz, sr)));

					if (xx < 0 || yy < 0 || xx >= terrainWidth || yy >= terrainHeight) continue;

					float percent = curveMerge.Evaluate(sr);

					float targetHeight = Mathf.Lerp(terrainHeights[yy, xx], fhr, percent);

					int filled = heightSpotSearch[yy, xx];
					float storedHeight = fillHeights[yy, xx];

					float min = Mathf.Abs(storedHeight - fhr);
					float targetMin = Mathf.Abs(targetHeight - fhr);

					if (targetMin < min && filled == 0) {
						fillHeights[yy, xx] = targetHeight;
					}
				}
			}
		}

		// Same gap pass as before. Cells outside this curve's footprint stay unwritten and keep
		// original heights unless two written neighbours surround them.
		for (int i = 0; i < terrainWidth; i++) {
            for (int j = 0; j < terrainHeight; j++) {
                bool inrange = i > 0 && i < terrainWidth - 1 && j > 0 && j < terrainHeight - 1;

                if (fillHeights[i, j] == 0) {
                    int filledSpots = 0;

                    if(inrange) {
						filledSpots += (fillHeights[i + 1, j] == 0) ? 0 : 1;
						filledSpots += (fillHeights[i - 1, j] == 0) ? 0 : 1;
						filledSpots += (fillHeights[i, j + 1] == 0) ? 0 : 1;
						filledSpots += (fillHeights[i, j - 1] == 0) ? 0 : 1;
					}

					if (filledSpots > 1) {
						float heightSum = 0;
						heightSum += (fillHeights[i + 1, j] == 0) ? 0 : fillHeights[i + 1, j];
						heightSum += (fillHeights[i - 1, j] == 0) ? 0 : fillHeights[i - 1, j];
						heightSum += (fillHeights[i, j + 1] == 0) ? 0 : fillHeights[i, j + 1];
						heightSum += (fillHeights[i, j - 1] == 0) ? 0 : fillHeights[i, j - 1];
						newHeights[i, j] = (heightSum / filledSpots);
					} else {
						newHeights[i, j] = terrainHeights[i, j];
					}
				} else {
					newHeights[i, j] = fillHeights[i, j];
				}
			}
		}
		data.SetHeights(0, 0, newHeights);
        terrain.terrainData = data;
    }


    /// <summary>
    /// Moves each track point and its forward control point onto the terrain surface, then rebuilds
    /// the curves once at the end.
    /// </summary>
    public static void ConformTrack(TrackBuildRTrack track, Terrain terrain) {
        var data = terrain.terrainData;
        int terrainWidth = data.heightmapWidth; int terrainHeight = data.heightmapHeight;

        float heightScale = terrain.terrainData.heightmapScale.y;
        // Unlike in the merge methods, this offset is in world units, because it is subtracted
        // after heights are scaled back by the terrain height.
        float terrainHeightOffset = track.transform.position.y - terrain.transform.position.y;
        
        float trackConform = track.conformAccuracy;

        var terrainHeights = data.GetHeights(0, 0, terrainWidth, terrainHeight);
        Bounds size = new Bounds();

        int curves = track.numberOfCurves;
        for (int i = 0; i < curves; i++) {
            var curve = track[i];
            if (curve.holder == null) continue;

            var renderers = curve.holder.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers) {
                size.Encapsulate(r.bounds);
            }
        }


        Vector3 trackOffset = track.transform.position - terrain.transform.position;
        Vector3 heightScaleProportion = new Vector3(size.size.x / data.size.x, 1f / terrain.terrainData.size.y, size.size.z / data.size.z);

		// Each index below realNumberOfPoints is read through the same track indexer the merge
		// methods use for curves.
		var nodesCount = track.realNumberOfPoints;
		for (int i = 0; i < nodesCount; i++) {
			TrackBuildRPoint ni = track[i];
			Vector3 npos = ni.position;

				int x = Mathf.RoundToInt((npos.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				int z = Mathf.RoundToInt((npos.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				// Unlike the merge loops, out-of-range positions are clamped here, so a point
				// beyond the terrain takes the nearest border sample's height.
				x = Mathf.Clamp(x, 0, terrainWidth - 1);
				z = Mathf.Clamp(z, 0, terrainHeight - 1);

				// The normalised sample is scaled back to world units by the terrain height, then
				// the track's height above the terrain is removed, as points are relative to the
				// track, and conformAccuracy is added as a lift above the ground.
				npos.y = (terrainHeights[z, x] * terrain.terrainData.size.y) - terrainHeightOffset + trackConform;

				ni.position = npos;

				// The forward control point is sampled at its own X and Z, not the point's, so the
				// handle lands on the ground beneath it. Only forwardControlPoint is adjusted
				// here.
				var cp = ni.forwardControlPoint;

				x = Mathf.RoundToInt((cp.x + trackOffset.x) / size.size.x * heightScaleProportion.x * data.heightmapWidth);
				z = Mathf.RoundToInt((cp.z + trackOffset.z) / size.size.z * heightScaleProportion.z * data.heightmapHeight);

				x = Mathf.Clamp(x, 0, terrainWidth - 1);
				z = Mathf.Clamp(z, 0, terrainHeight - 1);

				cp.y = (terrainHeights[z, x] * terrain.terrainData.size.y) - terrainHeightOffset + trackConform;
				ni.forwardControlPoint = cp;
			// Set on every visited point before the single RecalculateCurves call that follows the
			// loop.
			ni.isDirty = true;
        }
        track.RecalculateCurves();

       
    }

    /// <summary>
    /// Sets every heightmap sample to 1, the top of the normalised range, leaving a flat plateau at
    /// full terrain height. GetHeights serves only to supply an array of the right shape, which is
    /// then fully overwritten.
    /// </summary>
    public static void ResetTerrain(TrackBuildRTrack track, Terrain terrain) {
        var data = terrain.terrainData;
        int terrainWidth = data.heightmapWidth; int terrainHeight = data.heightmapHeight;

        var heights = data.GetHeights(0, 0, terrainWidth, terrainHeight);

        for (int i = 0; i < terrainWidth; i++) {
            for (int j = 0; j < terrainHeight; j++) {
                heights[i, j] = 1;
            }
        }

        data.SetHeights(0, 0, heights);
        terrain.terrainData = data;
    }
}
