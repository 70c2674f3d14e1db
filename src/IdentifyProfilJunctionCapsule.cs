/*
 * Takes the first two selected faces, finds the body that owns each one, and works out what kind
 * of profile each body is by measuring it. For each body it finds the largest face. If that face
 * is cylindrical, the body is measured by the diameters of its cylinders whose axes are parallel
 * to that face's axis. If it is planar, the body is measured by three things: a bounding box
 * aligned with the face, the distance to the nearest parallel plane, and two tangent-chain face
 * counts gathered by running script commands against the window selection. These millimetre values
 * are rounded and passed down one long else-if chain of catalogue rows. The first row that matches
 * sends a label to JunctionType, which writes it into a JunctionType custom property. The window
 * selection is state shared by all the steps: it is overwritten while measuring and cleared at the
 * end, so the set-selection, run-script and count steps must keep their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
	/// <summary>
	/// The host calls OnUpdate to decide whether the button is enabled and OnExecute when it is
	/// clicked. All measuring and labelling happens in the static methods below, which keep no
	/// fields, so each run starts from the current window selection alone.
	/// </summary>
	class IdentifyProfilJunctionCapsule : CommandCapsule
	{
		/// <summary>
		/// Passed to the base constructor as the command name; because it is public and const,
		/// other classes can read it at compile time.
		/// </summary>
		public const string CommandName = "Weldments_v25r1.IdentifyProfilJunction";

		/// <summary>
		/// Hands the name, the display text, the button image and the hint, all taken from the
		/// project resources, to CommandCapsule; nothing else is set up, so the command holds no
		/// per-instance state.
		/// </summary>
		public IdentifyProfilJunctionCapsule()
			: base(
				CommandName,
				Properties.Resources.NomenclaturePartWeldmentText,
				Properties.Resources.ProfilNomenclaturePartImage,
				Properties.Resources.NomenclaturePartWeldmentHint)
		{ }

		/// <summary>
		/// Recomputes the enabled state: the command turns on only when a licence or trial check
		/// passes and the active window shows a Part.
		/// </summary>
		protected override void OnUpdate(Command command)
		{
			// Read once at the start and only looked at after the licence check has passed.
			Window activeWindow = Window.ActiveWindow;
			// Disabled first, so every early exit below, including the exception path, leaves the
			// command off instead of keeping whatever state it had before.
			command.IsEnabled = false;
			try
			{
				// Product data and product identifier are set before the two status queries that
				// follow, since LexActivator answers those queries for the product configured
				// here; both are set again on every update.
				Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

				// Check for floating or node-locked license
				int status = Cryptlex.LexActivator.IsLicenseGenuine();
				// Check for trial
				int statusTrial = Cryptlex.LexActivator.IsTrialGenuine();

				// Either a genuine licence or a genuine trial is enough. The single | is the
				// non-short-circuit or; both statuses were already fetched above, so the result is
				// the same as with ||.
				if ((status == Cryptlex.LexStatusCodes.LA_OK) | (statusTrial == Cryptlex.LexStatusCodes.LA_OK))
				{
					// With a valid licence the command is enabled only if a window is open and its
					// scene is a Part; a null window gives false without Scene being read, because
					// && stops at the first false operand.
					command.IsEnabled = activeWindow != null && activeWindow.Scene is Part;
				}
				else
				{
					// Any other licence status leaves IsEnabled at the false set above.
					return;
				}
			}
			catch (Cryptlex.LexActivatorException)
			{
				// A LexActivatorException from any of the licence calls also leaves the command
				// disabled; other exception types are not caught here.
				return;
			}
		}

		/// <summary>
		/// Runs the identification on the current selection; the command, context and button
		/// rectangle arguments are not used.
		/// </summary>
		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			NomenclaturePartWeldmentC();
		}

		/// <summary>
		/// Measures the bodies behind the first two selected faces and labels each one through
		/// JunctionType. A body gets no new label when its largest face is procedural or conical,
		/// when it is cylindrical with fewer than two parallel-axis cylinders, or when it matches
		/// no catalogue row.
		/// </summary>
		static void NomenclaturePartWeldmentC()
		{
			Window activeWindow = Window.ActiveWindow;
			Part activePart = Window.ActiveWindow.Document.MainPart;
			Document activeDocument = Window.ActiveWindow.Document;
			if (activeWindow == null)
				return;

			//Identification profilés//
			ICollection<IDocObject> documentObjects = activeWindow.ActiveContext.Selection;
			// Copies the selection into a list so items can be reached by index, because the
			// collection is only enumerated here; first and second follow the selection's
			// enumeration order.
			List<IDocObject> ListeSelection = new List<IDocObject>();

			foreach (IDocObject directory in documentObjects)
			{
				ListeSelection.Add(directory);
			}

			// Only the first two selected items are used; any further selection is ignored.
			if (ListeSelection.Count < 2)
				return;
			IDesignFace facemaxbout1 = ListeSelection[0] as IDesignFace;
			IDesignFace facemaxbout2 = ListeSelection[1] as IDesignFace;
			if (facemaxbout1 == null || facemaxbout2 == null)
				return;
			// The parent of a design face is the body that owns it, and that body, not the face,
			// is what gets measured.
			IDesignBody bodybout1 = facemaxbout1.Parent;
			IDesignBody bodybout2 = facemaxbout2.Parent;

			ICollection<IComponent> componentsAttribut = activePart.GetDescendants<IComponent>();

			// Reused for each body: it is cleared at the top of the loop and then holds only that
			// body, which becomes the window selection.
			List<IDocObject> Newcomp = new List<IDocObject>();

			// The two bodies are processed in selection order. If both faces belong to the same
			// body, that body is measured twice and the same label is written twice.
			var Lstcomposantfaces = new List<IDesignBody>();
			Lstcomposantfaces.Add(bodybout1);
			Lstcomposantfaces.Add(bodybout2);
			foreach (IDesignBody F in Lstcomposantfaces)
			{
				// The component that contains the body; the label is written to it, so the
				// measured body and the labelled component are linked only through this ancestry.
				IComponent fCmp = F.GetAncestor<IComponent>();
				if (fCmp == null)
					continue;
				// Emptied so that the selection built for this body does not carry over the
				// previous body.
				Newcomp.Clear();
				IPart ParentP = F.GetAncestor<IPart>();
				// All faces of the body. They are scanned first for the largest face and again
				// later for cylinders with parallel axes or for parallel planes.
				ICollection<IDesignFace> idDesignFaceCollection = F.Faces;
				int idDesignFaceCollectionNumber = idDesignFaceCollection.Count;
				// After the scan this holds only the largest face; it is read back only to
				// reselect that face as the start of a tangent-chain count.
				List<IDocObject> idDesignFaceToDelete = new List<IDocObject>();
				// Running maximum for the scan below; it starts at zero, so the first face with
				// positive area is taken.
				double idDesignFaceArea = 0;
				// Stays null until the scan finds a face with positive area.
				IDesignFace idDesignFaceAreaMax = null;

				foreach (IDesignFace EachidDesignFaceCollection in idDesignFaceCollection)
				{
					// Area comes from the face's shape through IHasArea and is only compared with
					// other faces' areas, so no unit conversion is needed.
					double EachidDesignFaceArea = ((IHasArea)(EachidDesignFaceCollection.Shape)).Area;
					// The comparison is strict, so when two faces tie for the largest area, the
					// one met first is kept. Example: areas 0.012, 0.030 and 0.030 select the
					// second face.
					if (EachidDesignFaceArea > idDesignFaceArea)
					{
						idDesignFaceArea = EachidDesignFaceArea;
						idDesignFaceAreaMax = EachidDesignFaceCollection;
					}
				}
				// The largest face is stored so it can become the single selection again when the
				// profile's tangent chain is counted.
				idDesignFaceToDelete.Add(idDesignFaceAreaMax);

				// The geometry type is chosen by comparing the geometry's string form with a full
				// type name. A body whose largest face is procedural gets no label, and continue
				// moves on to the next body.
				if (idDesignFaceAreaMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralSurface")
				{
					continue;
				}
				else if (idDesignFaceAreaMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cone")
				{
					// A conical largest face is skipped in the same way, before any measuring.
					continue;
				}
				else
				{
					string CleCodeBagueProfil = "";
					string CleCodeTuyauProfil = "";
					string CleCodeTubeRectangleProfil = "";
					string CleCodeTubeSquareProfil = "";
					string CleCodeCorniere = "";
					string CleCodeRondPlein = "";
					string CleCodeICorniere = "";
					double DiametreExtRond = 0;
					double DiametreIntRond = 0;
					double DiametreRond = 0;

					// The current body becomes the only item of the list, and the list becomes the
					// window selection; later script steps overwrite this selection again.
					Newcomp.Add(F);
					Window.ActiveWindow.ActiveContext.Selection = Newcomp;

					//Identification type corniere//

					ICollection<IDesignEdge> idDesignEdgeCollection = F.Edges;
					// Starts at zero, so any edge with positive length replaces it; among edges of
					// equal length the first one met is kept.
					double idDesignEdgeLenghtMax = 0;
					IDesignEdge idDesignEdgeLenghtEdgeMax = null;

					foreach (var EachidDesignEdge in idDesignEdgeCollection)
					{
						// Edge length is read from the edge's trimmed curve and used only for
						// comparison, so its unit does not matter here.
						double EachidDesignEdgeLenght = ((IHasTrimmedCurve)(EachidDesignEdge)).Shape.Length;
						if (EachidDesignEdgeLenght > idDesignEdgeLenghtMax)
						{
							idDesignEdgeLenghtMax = EachidDesignEdgeLenght;
							idDesignEdgeLenghtEdgeMax = EachidDesignEdge;
						}
					}
					// Cylindrical largest face: the section is read from the diameters of the
					// body's cylinders rather than from a box.
					if (idDesignFaceAreaMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
					{
						// Despite its name the list stores diameters in millimetres, computed as
						// radius times 2 times 1000; for example, a radius of 0.01065 gives 21.3.
						List<double> idDesignEdgeCylinderRadius = new List<double>();
						foreach (var EachidDesignFaceCollection in idDesignFaceCollection)
						{
							// Only cylindrical faces are considered; planar end faces and other
							// surface types add nothing to the list.
							if (EachidDesignFaceCollection.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
							{
								// Each candidate cylinder's axis is compared with the axis of the
								// largest face. The largest face passes this test against itself,
								// so its own diameter is always in the list.
								Line idDesignEdgeCylinderRadiusAxis = EachidDesignFaceCollection.Shape.GetGeometry<Cylinder>().Axis;
								Line idDesignFaceAreaMaxEdgeAxis = idDesignFaceAreaMax.Shape.GetGeometry<Cylinder>().Axis;
								// Only parallel axes count, so a cylinder crossing at an angle is
								// left out. Parallel is not the same as coaxial, so an offset
								// cylinder whose axis is parallel is still counted.
								if (idDesignEdgeCylinderRadiusAxis.Direction.IsParallel(idDesignFaceAreaMaxEdgeAxis.Direction))
								{
									idDesignEdgeCylinderRadius.Add(EachidDesignFaceCollection.Shape.GetGeometry<Cylinder>().Radius * 2 * 1000);
								}
							}
						}
						// Sort followed by Reverse gives descending order: index 0 is the largest
						// diameter and index 1 the next one.
						idDesignEdgeCylinderRadius.Sort();
						idDesignEdgeCylinderRadius.Reverse();
						// Fewer than two diameters leaves no pair to compare, and the body is
						// skipped without a label.
						if (idDesignEdgeCylinderRadius.Count >= 2)
						{
							// Trace: diameters 21.3 and 16.7 give (21.3 - 16.7) / 2 = 2.3, which
							// together with 21.3 selects one of the rows below. If two faces share
							// the largest diameter, index 1 repeats it and the half-difference is
							// 0, which matches no row.
							DiametreExtRond = idDesignEdgeCylinderRadius[0];
							DiametreIntRond = idDesignEdgeCylinderRadius[1];
							DiametreRond = (DiametreExtRond - DiametreIntRond) / 2;
						}
						else
							continue;

						Direction direction = idDesignFaceAreaMax.Shape.GetGeometry<Cylinder>().Axis.Direction;
						Direction perp = direction.ArbitraryPerpendicular;
						Frame frame = Frame.Create(Point.Origin, direction, perp);

						Matrix mat = Matrix.CreateMapping(frame);

						Box extents = idDesignFaceAreaMax.Parent.Shape.GetBoundingBox(mat.Inverse, true);

						var Dim = new List<double>();

						Dim.Add(extents.Size.X * 1000); //Largeur X
						Dim.Add(extents.Size.Y * 1000); //Largeur Y
						Dim.Add(extents.Size.Z * 1000); //Longueur Z

						Dim.Sort();
						double LongueurProfil = Math.Round(Dim[2]);

						if (Math.Round(DiametreExtRond, 1) == 20 & Math.Round(DiametreRond, 1) == 2)
						{
							// Each row compares the largest diameter and the half-difference, both
							// rounded to one decimal. The first row whose two values match writes
							// "round", and the rest of the chain is skipped. Example: 20.04 and
							// 1.96 round to 20.0 and 2.0 and land here.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 21.3 & Math.Round(DiametreRond, 1) == 2.3)
						{
							// This row shares its diameter with the next one and is told apart
							// only by the half-difference: 2.3 lands here and 3.2 on the following
							// row. A value of 2.75, which rounds to 2.8, matches neither.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 21.3 & Math.Round(DiametreRond, 1) == 3.2)
						{
							// Trace: radii of 0.01065 and 0.00745 give diameters 21.3 and 14.9, so
							// (21.3 - 14.9) / 2 = 3.2 and this row matches.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 26.9 & Math.Round(DiametreRond, 1) == 2.3)
						{
							// Every round row writes the same label, so for cylindrical bodies the
							// only thing that matters is whether some row matches; which row it is
							// never changes the value written.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 26.9 & Math.Round(DiametreRond, 1) == 2.6)
						{
							// Rounding to one decimal gives each row a window of about plus or
							// minus 0.05: a largest diameter from just above 26.85 to just below
							// 26.95 counts as 26.9.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 26.9 & Math.Round(DiametreRond, 1) == 3.2)
						{
							// Trace: 26.9 with a second diameter of 20.5 gives (26.9 - 20.5) / 2 =
							// 3.2.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 33.7 & Math.Round(DiametreRond, 1) == 2)
						{
							// The half-difference is compared, not the second diameter itself:
							// 33.7 with 29.7 gives (33.7 - 29.7) / 2 = 2.0, which reaches this
							// row.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 33.7 & Math.Round(DiametreRond, 1) == 2.6)
						{
							// Trace: 33.7 with 28.5 gives 2.6.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 33.7 & Math.Round(DiametreRond, 1) == 3.2)
						{
							// Trace: 33.7 with 27.3 gives 3.2.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 33.7 & Math.Round(DiametreRond, 1) == 4)
						{
							// Whole-number targets such as 4 are compared with a value rounded to
							// one decimal, so 3.96 (rounds to 4.0) matches here while 4.06 (rounds
							// to 4.1) does not.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 42.4 & Math.Round(DiametreRond, 1) == 2.6)
						{
							// Trace: 42.4 with 37.2 gives 2.6.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 42.4 & Math.Round(DiametreRond, 1) == 3.2)
						{
							// Trace: 42.4 with 36.0 gives 3.2.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 42.4 & Math.Round(DiametreRond, 1) == 4)
						{
							// Trace: 42.4 with 34.4 gives 4.0.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 48.3 & Math.Round(DiametreRond, 1) == 2.6)
						{
							// Trace: 48.3 with 43.1 gives 2.6.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 48.3 & Math.Round(DiametreRond, 1) == 2.9)
						{
							// Trace: 48.3 with 42.5 gives 2.9.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 48.3 & Math.Round(DiametreRond, 1) == 3.2)
						{
							// Trace: 48.3 with 41.9 gives 3.2.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 48.3 & Math.Round(DiametreRond, 1) == 4)
						{
							// Trace: 48.3 with 40.3 gives 4.0.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 48.3 & Math.Round(DiametreRond, 1) == 5)
						{
							// Trace: 48.3 with 38.3 gives 5.0. This diameter has five rows, and a
							// half-difference between the listed ones, such as 3.6, matches none
							// of them.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 60.3 & Math.Round(DiametreRond, 1) == 2.9)
						{
							// Trace: 60.3 with 54.5 gives 2.9.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 60.3 & Math.Round(DiametreRond, 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 60.3 & Math.Round(DiametreRond, 1) == 4)
						{
							// Trace: 60.3 with 52.3 gives 4.0.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 60.3 & Math.Round(DiametreRond, 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 76.1 & Math.Round(DiametreRond, 1) == 2.9)
						{
							// Trace: 76.1 with 70.3 gives 2.9.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 76.1 & Math.Round(DiametreRond, 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 76.1 & Math.Round(DiametreRond, 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 76.1 & Math.Round(DiametreRond, 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 88.9 & Math.Round(DiametreRond, 1) == 2)
						{
							// Trace: 88.9 with 84.9 gives 2.0.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 88.9 & Math.Round(DiametreRond, 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 88.9 & Math.Round(DiametreRond, 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 88.9 & Math.Round(DiametreRond, 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 88.9 & Math.Round(DiametreRond, 1) == 6.3)
						{
							// Trace: 88.9 with 76.3 gives 6.3.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 101.6 & Math.Round(DiametreRond, 1) == 3.6)
						{
							// Trace: 101.6 with 94.4 gives 3.6.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 101.6 & Math.Round(DiametreRond, 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 101.6 & Math.Round(DiametreRond, 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 101.6 & Math.Round(DiametreRond, 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 101.6 & Math.Round(DiametreRond, 1) == 10)
						{
							// Trace: 101.6 with 81.6 gives 10.0.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 114.3 & Math.Round(DiametreRond, 1) == 3.6)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 114.3 & Math.Round(DiametreRond, 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 114.3 & Math.Round(DiametreRond, 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 114.3 & Math.Round(DiametreRond, 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 114.3 & Math.Round(DiametreRond, 1) == 10.3)
						{
							// Trace: 114.3 with 93.7 gives 10.3.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 139.7 & Math.Round(DiametreRond, 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 139.7 & Math.Round(DiametreRond, 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 139.7 & Math.Round(DiametreRond, 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 139.7 & Math.Round(DiametreRond, 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 139.7 & Math.Round(DiametreRond, 1) == 10)
						{
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 139.7 & Math.Round(DiametreRond, 1) == 12.5)
						{
							// Trace: 139.7 with 114.7 gives 12.5.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 168.3 & Math.Round(DiametreRond, 1) == 4.5)
						{
							// Trace: 168.3 with 159.3 gives 4.5.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else if (Math.Round(DiametreExtRond, 1) == 168.3 & Math.Round(DiametreRond, 1) == 5)
						{
							// Last round row. A pair not listed in any row reaches the else below,
							// which moves on to the next body without writing a label.
							string ProfilRef = "profil";
							string ProfilRondPlein = "round";

							JunctionType(fCmp, ProfilRondPlein);
						}
						else
							continue;
					}
					else if (idDesignFaceAreaMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
					{
						// Starting axes for the measuring frame; both are replaced below by the
						// largest face's normal and a direction perpendicular to it.
						Direction direction = Direction.DirX;
						Direction perp = Direction.DirY;

						if (idDesignFaceAreaMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
						{
							// Evaluating the plane at parameter (0, 0) gives a point on it and its
							// normal; a plane's normal is the same everywhere, so one evaluation
							// is enough.
							SurfaceEvaluation se = idDesignFaceAreaMax.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
							Point point = se.Point;
							// The normal is kept as a Direction, both as the frame's first axis
							// and for the parallel test against the other faces.
							direction = se.Normal.UnitVector.Direction;

							// When the body's longest edge is a straight line, its direction
							// becomes the frame's second axis, so the box is aligned with that
							// edge as well as with the face normal.
							if (idDesignEdgeLenghtEdgeMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
							{
								perp = idDesignEdgeLenghtEdgeMax.Shape.GetGeometry<Line>().Direction;
							}

							// Otherwise, for example when the longest edge is an arc, any
							// direction perpendicular to the normal is used, and the box is
							// aligned with the face only.
							if (idDesignEdgeLenghtEdgeMax.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
							{
								perp = direction.ArbitraryPerpendicular;
							}
						}

						// Frame at the world origin, with its first axis along the face normal and
						// its second along perp. CreateMapping maps frame coordinates to world
						// coordinates; its inverse, passed to GetBoundingBox, expresses the body
						// in the frame, so the box sides follow the profile instead of the world
						// axes.
						Frame frame = Frame.Create(Point.Origin, direction, perp);
						Matrix mat = Matrix.CreateMapping(frame);

						// The box encloses the whole body that owns the largest face, which is the
						// body being measured.
						Box extents = idDesignFaceAreaMax.Parent.Shape.GetBoundingBox(mat.Inverse, true);

						var Dim = new List<double>();
						var idDesignFace = new List<IDesignFace>();

						// Extents are converted to millimetres and rounded to two decimals before
						// anything else; for example, 0.0400021 becomes 40.
						Dim.Add(Math.Round(extents.Size.X * 1000, 2)); //Largeur X
						Dim.Add(Math.Round(extents.Size.Y * 1000, 2)); //Largeur Y
						Dim.Add(Math.Round(extents.Size.Z * 1000, 2)); //Longueur Z

						// Ascending sort: index 2 holds the largest extent, and indices 1 and 0
						// the two remaining sizes. Which box axis each value came from is lost, so
						// a body is matched by its sizes alone, not by their orientation.
						Dim.Sort();

						// Smallest positive distance found so far; starting at positive infinity
						// lets the first positive distance through.
						double Valeurorigine = Double.PositiveInfinity;

						// Receives each new minimum, in millimetres.
						var DimDistance = new List<double>();
						// Will hold the nearest parallel face, read back by index as the start of
						// the second tangent-chain count.
						var Newcompface = new List<IDocObject>();

						IDesignFace oppface = null;

						// Searches the body's planar faces for the nearest one parallel to the
						// largest face; that distance becomes the third value compared by the
						// catalogue rows.
						foreach (var item in idDesignFaceCollection)
						{
							// Here the type is tested by its short name, unlike the full-name
							// string tests elsewhere; faces that are not planes are skipped.
							if ((item.Shape.Geometry).GetType().Name != "Plane")
							{
								continue;
							}
							// Normal at parameter (0, 0), as for the largest face.
							SurfaceEvaluation se2 = item.Shape.Geometry.Evaluate(PointUV.Create(0, 0));

							// Only planes whose normal is parallel to the largest face's normal
							// are measured.
							if (se2.Normal.UnitVector.Direction.IsParallel(direction))
							{
								// Closest separation between the two trimmed faces. The largest
								// face is at distance 0 from itself, so the test that follows
								// excludes it, along with any parallel face that touches it.
								double difference = ((ITrimmedGeometry)item.Shape).GetClosestSeparation((ITrimmedGeometry)idDesignFaceAreaMax.Shape).Distance;

								// A face is recorded only when it beats the current minimum, so
								// the list receives a decreasing run of values. Example: distances
								// 0.005, 0.0032 and 0.004 append only 5.0 and 3.2.
								if (difference > 0 && difference < Valeurorigine)
								{
									Valeurorigine = difference;
									// Stored in millimetres, while the running minimum stays in
									// model units.
									DimDistance.Add(difference * 1000);
									// The face behind the current minimum; after the loop it is
									// the nearest parallel face, or null if none qualified.
									oppface = item;
								}
							}
						}
						Newcompface.Add(oppface);
						// After sorting, index 0 holds the overall minimum; the appended run 5.0,
						// 3.2 becomes 3.2, 5.0.
						DimDistance.Sort();

						double distancevert = DimDistance.Count > 0 ? DimDistance[0] : 0;


						// These strings are filled in the block below and parsed back into numbers
						// by every catalogue row; ToString and Parse both use the current culture,
						// so the values come back unchanged.
						string Dimension1;
						string Dimension2;
						string DimensionEpaisseur;
						string LongueurEpaisseur = "";
						string LongueurProfil = "";
						string LongueurPiquage = "";


						{
							Window.ActiveWindow.ActiveContext.SingleSelection = Newcomp[0];

							// A single script environment serves the runs that follow. Each run
							// reads the window's single selection and leaves its result as the new
							// selection, so the set-selection, run, count sequence must stay in
							// this order.
							ScriptEnvironment oScript = ScriptEnvironment.GetOrCreate(false);
							bool bSuccess = oScript.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces).SetActive()");
							double CounterPlaque = ((ICollection<IDocObject>)Window.ActiveWindow.ActiveContext.Selection).Count();

							// The largest face, stored earlier for this purpose, becomes the
							// single selection, because the script starts from SingleSelection.
							Window.ActiveWindow.ActiveContext.SingleSelection = idDesignFaceToDelete[0];
							// The script turns the single selection into faces, takes the first
							// face's tangent chain and makes that chain the active selection.
							bool bSuccess2 = oScript.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
							// Counted straight away, before the selection changes again; this
							// chain size becomes LongueurProfil.
							double CounterProfil = ((ICollection<IDocObject>)Window.ActiveWindow.ActiveContext.Selection).Count();

							// The same sequence, this time starting from the nearest parallel
							// face; its chain size feeds the second face count.
							Window.ActiveWindow.ActiveContext.SingleSelection = Newcompface[0];
							bool bSuccess3 = oScript.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
							double CounterPiquage = ((ICollection<IDocObject>)Window.ActiveWindow.ActiveContext.Selection).Count();

							// The second count takes the chain size when a parallel face was
							// found, and defaults to 1 when none was.
							double NbPiquage = 0;

							if (oppface != null)
								NbPiquage = CounterPiquage;

							if (oppface == null)
								NbPiquage = 1;


							// Dim[1] is the middle extent and Dim[0] the smallest, so Dimension1
							// is always at least Dimension2. Example: extents 20, 40 and 1500 give
							// Dimension1 40 and Dimension2 20, and 1500 is left out of the
							// comparisons.
							Dimension1 = Dim[1].ToString();
							Dimension2 = Dim[0].ToString();
							// Distance to the nearest parallel face, in millimetres and unrounded;
							// each row rounds it to one decimal.
							DimensionEpaisseur = distancevert.ToString();
							LongueurEpaisseur = Dim[2].ToString();
							// The face counts are doubles, and whole numbers print without
							// decimals, so 8 becomes "8" and int.Parse in the rows accepts it.
							LongueurProfil = CounterProfil.ToString();
							// The second count in the same string form; the rows parse both back
							// with int.Parse.
							LongueurPiquage = NbPiquage.ToString();

						}

						if (Math.Round(double.Parse(Dimension1), 1) == 20 & Math.Round(double.Parse(Dimension2), 1) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Square rows need both sizes equal, one distance value and both face
							// counts equal to 8. Trace: sizes 20 and 20, a distance of 1.98 and
							// counts 8 and 8 give 20.0, 20.0 and 2.0, which match here. In each
							// row, & is the non-short-circuit and; its operands have no side
							// effects, so the result is the same as with &&.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}

						//Square-Square//
						else if (Math.Round(double.Parse(Dimension1), 1) == 20 & Math.Round(double.Parse(Dimension2), 1) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// The first rows round the sizes to one decimal: 19.97 gives 20.0 and
							// passes, but 20.06 gives 20.1 and fails, although a whole-number test
							// would pass it.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1), 1) == 22 & Math.Round(double.Parse(Dimension2), 1) == 22 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// 22 by 22 with 2.3: a distance of 2.26 rounds to 2.3 and matches,
							// while 2.24 rounds to 2.2 and does not.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1), 1) == 25 & Math.Round(double.Parse(Dimension2), 1) == 25 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Last row that rounds the sizes to one decimal; from the next row on
							// they are rounded to whole millimetres.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 28 & Math.Round(double.Parse(Dimension2)) == 28 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Whole-number rounding here is banker's rounding: 27.5 rounds to 28
							// and 28.5 also rounds to 28, while 28.51 goes to 29.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 1.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// 30 by 30 has four rows that differ only in distance: 1.5, 2, 2.6 and
							// 3.2. A distance of 2.3 falls between them and matches none of the
							// square rows for this size.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 35 & Math.Round(double.Parse(Dimension2)) == 35 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Every square row writes the same label, so for these bodies the rows
							// only decide whether a label is written, never which one.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// A body measuring 40, 40 and 4 with counts 1 and 7 fails here on the
							// counts, goes further down, and reaches the Lsquare row with the same
							// sizes.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 45 & Math.Round(double.Parse(Dimension2)) == 45 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 45 & Math.Round(double.Parse(Dimension2)) == 45 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Trace: 59.8 and 60.3 with a distance of 2.97 round to 60, 60 and
							// 3.0; with counts 8 and 8 this row matches.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Sizes 60, 60 and 6 with counts 1 and 8 skip this row and reach the
							// Lsquare row for the same values.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// 3.6 is matched after rounding to one decimal, so 3.55 to 3.64 all
							// fall here, apart from exact midpoints.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// With counts 1 and 7, the same sizes and distance go past this row to
							// the Lsquare row for 80, 80 and 8.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Sizes 100, 100 and 10 also appear in the HEB and Lsquare rows
							// further down, so the counts decide: 8 and 8 stop here, 1 and 5 reach
							// HEB, and 1 with 7 or more reaches Lsquare.
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 110 & Math.Round(double.Parse(Dimension2)) == 110 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 110 & Math.Round(double.Parse(Dimension2)) == 110 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							// 120, 120 and 10; the HEB row for 120 by 120 asks for 11, so the two
							// cannot be confused whatever the counts.
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 125 & Math.Round(double.Parse(Dimension2)) == 125 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 125 & Math.Round(double.Parse(Dimension2)) == 125 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 125 & Math.Round(double.Parse(Dimension2)) == 125 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 140 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 140 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 140 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							// Five rows for 140 by 140 with distances 4 to 10. A body of this size
							// at 12 skips them all and can only match the HEB row, given counts 1
							// and 5.
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 140 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 140 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 160 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 160 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 160 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 160 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 180 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 180 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 180 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 180 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 180 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							// 12.5 must round to 12.5, so 12.46 passes and 12.44 does not.
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 200 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 200 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 200 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 200 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 200 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 220 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 220 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 220 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 250 & Math.Round(double.Parse(Dimension2)) == 250 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 250 & Math.Round(double.Parse(Dimension2)) == 250 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 250 & Math.Round(double.Parse(Dimension2)) == 250 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							//Square-Square
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 250 & Math.Round(double.Parse(Dimension2)) == 250 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							// 12 is compared after one-decimal rounding, so 11.96 passes and 12.06
							// does not.
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 300 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7.1 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 300 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 350 & Math.Round(double.Parse(Dimension2)) == 350 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 350 & Math.Round(double.Parse(Dimension2)) == 350 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							JunctionType(fCmp, ProfilSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 400 & Math.Round(double.Parse(Dimension2)) == 400 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilSquare = "square";
							// Largest square size in the chain. A square body outside the listed
							// sizes keeps going through the rectangle and beam rows and, if none
							// match, gets no label.
							JunctionType(fCmp, ProfilSquare);
						}
						///<<<<<<<<<<<<<<<<<<<<<<<<<Rectangle>>>>>>>>>>>>>>>>>>>>>>>///
						//Rectangle-Rectangle//
						else if (Math.Round(double.Parse(Dimension1)) == 35 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.5)
						{
							// Rectangle rows compare Dimension1 with the larger size and
							// Dimension2 with the smaller. Most of them do not test the face
							// counts, so any body with these sizes and this distance takes the
							// label whatever its chain sizes. Example: 35.2, 19.6 and 2.46 round
							// to 35, 20 and 2.5.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 25 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2.6)
						{
							// 50 by 30 has four rows: 2.6, 3 and 3.2 with no count test, and 4
							// only with counts 8 and 8.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// This row, unlike its neighbours, also demands counts 8 and 8; with
							// counts 1 and 7 the same sizes and distance go on to the Lrectangle
							// row for 50, 30 and 4.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 1.2)
						{
							// This row writes "rectangle ALU" rather than "rectangle"; a distance
							// of 1.24 rounds to 1.2 and matches.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle ALU";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 1.2)
						{
							// The second "rectangle ALU" row, for 60 by 40 at 1.2; the 60 by 40
							// rows at 3.2 and 5 write the plain label.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle ALU";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Needs counts 8 and 8; with counts 1 and 7 the same values reach the
							// Lrectangle row for 60, 40 and 5.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 35 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// 80 by 40 rows all require counts 8 and 8, unlike most rectangle
							// rows; other counts at these sizes fall through to the Lrectangle
							// rows.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// Counts 1 and 7 at 80, 40 and 6 skip this row and reach the
							// Lrectangle row for the same values.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// 6.5 is compared after one-decimal rounding, so 6.46 matches and 6.44
							// does not.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							// 80 by 50 at 3 needs counts 8 and 8, and so does the next row at 4;
							// with counts 1 and 5, 80, 50 and 4 reach the UPE row instead.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 8 & int.Parse(LongueurPiquage) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							// No count test: 90.2, 49.7 and 2.98 round to 90, 50 and 3.0 and match
							// here whatever the chain sizes.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.6)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							// No count test: 100, 40 and 3.04 round to 100, 40 and 3.0.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							// The 100 by 50 rows without a count test cover distances 3 to 5. The
							// value 6 at these sizes is left to the UPN and Lrectangle rows
							// further down, where the counts decide which matches first.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.6)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.6)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							// 6.3 must round to 6.3: 6.26 passes and 6.34 does not.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.6)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							// Seven rows for 120 by 60, from 3 to 8, none with a count test.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							// 10 is reached by any distance from just above 9.95 to just below
							// 10.05.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							// 140 by 80 covers 4 to 10; a distance of 3 at this size matches no
							// rectangle row.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							// 150 by 100 at 3; the neighbouring rows for the same sizes go up to
							// 10.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 150 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.6)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3)
						{
							// Rows for the same sizes are not always in ascending order of
							// distance. Each row is tested in sequence, so the order only matters
							// where two rows accept the same numbers.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							// 200 by 100 at 4 comes after the rows at 5 to 10; since no other row
							// accepts these values, its position does not change the result.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							//Rectangle-Rectangle
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 250 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4)
						{
							// Last rectangle row; a body that matched none of them moves on to the
							// beam rows.
							string ProfilRef = "profil";
							string ProfilRectangle = "rectangle";
							JunctionType(fCmp, ProfilRectangle);
						}
						///<<<<<<<<<<<<<<<<<<<<<<<<<I & L>>>>>>>>>>>>>>>>>>>>>>>///
						//HEA//
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							// Rows labelled HEA test the two sizes and the distance only, with no
							// face counts. Example: 100.3, 89.8 and 7.96 round to 100, 90 and 8.0
							// and match here.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 96 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							// Same larger size and distance as the previous row, with 96 as the
							// smaller size, so 96.4 matches here while 90.4 matches the row
							// before.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 110 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 114 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 130 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8.5)
						{
							// 8.5 is matched after rounding to one decimal, so 8.46 and 8.54 both
							// give 8.5.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 133 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8.5)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 152 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9)
						{
							// 160 with 152 and 9; the earlier row at the same larger size takes
							// 150.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 170 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9.5)
						{
							// 180 rows accept 170, 171 or 174 as the smaller size with 9.5, so
							// three different sizes lead to the same label.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 171 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9.5)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 174 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9.5)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 190 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10)
						{
							// Trace: 200.4, 190.2 and 10.03 round to 200, 190 and 10.0.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 210 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 11)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 240 & Math.Round(double.Parse(Dimension2)) == 230 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 260 & Math.Round(double.Parse(Dimension2)) == 250 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12.5)
						{
							// 12.5 must round to 12.5; 12.56 gives 12.6 and fails.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 280 & Math.Round(double.Parse(Dimension2)) == 270 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 13)
						{
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 290 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 14)
						{
							// Last HEA row; no row below tests 300 with 290.
							string ProfilRef = "profil";
							string ProfilHEA = "HEA";
							JunctionType(fCmp, ProfilHEA);
						}
						//HEB//
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// HEB rows require the first face count to be 1 and the second 5,
							// besides the sizes and distance. 100, 100 and 10 also appear in the
							// square rows above, which need counts 8 and 8, so a body with counts
							// 1 and 5 passes them by and lands here.
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 11 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// 120, 120 and 11 with counts 1 and 5; no square row for 120 by 120
							// accepts 11.
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 140 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 160 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 13 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 180 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 14 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 200 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 15 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 220 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 16 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 240 & Math.Round(double.Parse(Dimension2)) == 240 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 17 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 260 & Math.Round(double.Parse(Dimension2)) == 260 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 17.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// 17.5 is compared after one-decimal rounding, so 17.46 passes.
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 280 & Math.Round(double.Parse(Dimension2)) == 280 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 18 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							JunctionType(fCmp, ProfilHEB);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 300 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 19 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilHEB = "HEB";
							// Last HEB row; counts of 1 and 5 at other sizes can still match the
							// UPE rows below.
							JunctionType(fCmp, ProfilHEB);
						}
						//UPN//
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// UPN rows need counts 1 and 9. 60, 30 and 6 with counts 1 and 9 stop
							// here; with counts 1 and 7 they skip this row and later reach the
							// Lrectangle row for the same values. Because this row comes first, a
							// count of 9 never reaches that Lrectangle row.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 45 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// 100, 50 and 6 with counts 1 and 9 stop here; counts 1 and 7 or 1 and
							// 8 go on to the Lrectangle row for 100, 50 and 6.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 55 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// Two rows for 140 by 60, at 6.7 and 7, so 6.74 and 6.96 both end up
							// labelled UPN.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8.2 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// 200 by 75 also has two rows, at 8.2 and 8.5; 8.34 rounds to 8.3 and
							// matches neither.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8.7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// 220 by 80 at 8.7, with 9 on the next row; 8.84 rounds to 8.8 and
							// matches neither.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 240 & Math.Round(double.Parse(Dimension2)) == 85 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 260 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 280 & Math.Round(double.Parse(Dimension2)) == 95 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// 300 by 100 at 10 with counts 1 and 9; the UPE row for the same sizes
							// needs 9.5 and counts 1 and 5.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 320 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 14 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// 320 by 100 at 14; a distance of 14.04 rounds to 14.0 and matches.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 350 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 14 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 350 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 14 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 400 & Math.Round(double.Parse(Dimension2)) == 110 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 14 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 9)
						{
							// Last UPN row; 400 by 110 at 14.
							string ProfilRef = "profil";
							string ProfilUPN = "UPN";
							JunctionType(fCmp, ProfilUPN);
						}
						//UPE//
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// UPE rows need counts 1 and 5, the same pair as HEB; the sizes keep
							// them apart, since every HEB row has two equal sizes. 80, 50 and 4
							// also match the rectangle row for these values, which demands counts
							// 8 and 8 and is checked first.
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 55 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// 100, 55 and 4.5 with counts 1 and 5; the IPE row for the same sizes
							// asks for 4.1, so 4.5 without these counts finds no row at these
							// sizes.
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// 5.5 is reached by 5.46 to 5.54 after rounding.
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 85 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 240 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 270 & Math.Round(double.Parse(Dimension2)) == 95 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// 270 by 95 at 7.5; the neighbouring UPE rows step the larger size by
							// 20 or 30.
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 330 & Math.Round(double.Parse(Dimension2)) == 105 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 11 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 360 & Math.Round(double.Parse(Dimension2)) == 110 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 400 & Math.Round(double.Parse(Dimension2)) == 115 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 13.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 5)
						{
							// Last UPE row; 400 by 115 at 13.5 with counts 1 and 5.
							string ProfilRef = "profil";
							string ProfilUPE = "UPE";
							JunctionType(fCmp, ProfilUPE);
						}
						//IPE//
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 46 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.8)
						{
							// IPE rows have no count test. Trace: 79.6 by 46.3 at 3.84 rounds to
							// 80, 46 and 3.8.
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 55 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4.1)
						{
							// 100 by 55 at 4.1; the UPE row for the same sizes asks for 4.5 and
							// counts 1 and 5, so a distance of 4.1 always lands here.
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 64 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4.4)
						{
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 73 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4.7)
						{
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 82 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5)
						{
							// 5 must round to 5.0: 4.96 passes and 5.06, which gives 5.1, does
							// not.
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 91 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5.3)
						{
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5.6)
						{
							// 200 by 100 at 5.6; the rectangle rows for 200 by 100 stop at 5 and
							// 6.3, so 5.6 reaches this row.
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 110 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5.9)
						{
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 240 & Math.Round(double.Parse(Dimension2)) == 120 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.2)
						{
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 270 & Math.Round(double.Parse(Dimension2)) == 135 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.6)
						{
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							JunctionType(fCmp, ProfilIPE);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 150 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7.1)
						{
							string ProfilRef = "profil";
							string ProfilIPE = "IPE";
							// Last IPE row; 300 by 150 at 7.1.
							JunctionType(fCmp, ProfilIPE);
						}
						//IPN//
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4.5)
						{
							// IPN rows have no count test. 100 by 50 also appears in the
							// rectangle, UPN and Lrectangle rows, but none of those accept 4.5, so
							// the distance alone decides.
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 120 & Math.Round(double.Parse(Dimension2)) == 58 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5.1)
						{
							// Trace: 119.7, 58.2 and 5.08 round to 120, 58 and 5.1.
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 140 & Math.Round(double.Parse(Dimension2)) == 66 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5.7)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 160 & Math.Round(double.Parse(Dimension2)) == 74 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.3)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 180 & Math.Round(double.Parse(Dimension2)) == 82 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6.9)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 200 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7.5)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 220 & Math.Round(double.Parse(Dimension2)) == 98 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8.1)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 240 & Math.Round(double.Parse(Dimension2)) == 106 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8.7)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 260 & Math.Round(double.Parse(Dimension2)) == 113 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9.4)
						{
							// Two rows for 260, with smaller sizes 113 and 119 at 9.4.
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 260 & Math.Round(double.Parse(Dimension2)) == 119 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9.4)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 280 & Math.Round(double.Parse(Dimension2)) == 119 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10.1)
						{
							// 280 by 119 at 10.1; the smaller size 119 also appears at 260, and
							// the larger size keeps them apart.
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 300 & Math.Round(double.Parse(Dimension2)) == 125 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10.8)
						{
							string ProfilRef = "profil";
							string ProfilIPN = "IPN";
							JunctionType(fCmp, ProfilIPN);
						}
						//T//
						else if (Math.Round(double.Parse(Dimension1)) == 20 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							// T rows need counts 1 and 3. 20, 20 and 3 also appear in the Lsquare
							// rows, which need 7 or more for the second count, so a body with
							// counts 1 and 3 stops here.
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 25 & Math.Round(double.Parse(Dimension2)) == 25 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							// 30, 30 and 4 also appear among the Lsquare rows; the second count, 3
							// here against 7 or more there, decides.
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 35 & Math.Round(double.Parse(Dimension2)) == 35 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4.5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 45 & Math.Round(double.Parse(Dimension2)) == 45 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 11 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) == 3)
						{
							// Last T row, 100, 100 and 11 with counts 1 and 3.
							string ProfilRef = "profil";
							string ProfilT = "T";
							JunctionType(fCmp, ProfilT);
						}
						//L rectangle//
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// Lrectangle rows need the first count to be 1 and the second to be 7
							// or more, so 7, 8 or 9 all qualify. A second count of 9 at sizes
							// shared with an earlier UPN row never gets this far.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// 30 by 20 at 4, after the row at 3; 3.54 rounds to 3.5 and matches
							// neither.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 25 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 45 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// Trace: 45.3, 29.8 and 4.96 round to 45, 30 and 5.0.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// 50, 30 and 4 with counts 1 and 7 land here after failing the
							// rectangle row that needs counts 8 and 8.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// 60, 30 and 6 with counts 1 and 7 or 1 and 8 land here, while a
							// second count of 9 was already taken by the UPN row.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 65 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 65 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 65 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 75 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 75 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// 80, 40 and 6 with counts 1 and 7 land here after the rectangle row
							// for the same values rejected them on the counts.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 13 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// 90 by 75 at 13, the thickest of the three 90 by 75 rows.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// Counts 1 and 7 at 100, 50 and 6 land here; counts 1 and 9 stopped
							// earlier at the UPN row.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 5)
						{
							// Unlike its neighbours, this row accepts a second count of 5 or more,
							// so counts 1 and 5 or 1 and 6 also match at 100, 65 and 8.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 75 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 13 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// Last Lrectangle row; 100 by 90 at 13.
							string ProfilRef = "profil";
							string ProfilLRectangle = "Lrectangle";
							JunctionType(fCmp, ProfilLRectangle);
						}
						//L square//
						else if (Math.Round(double.Parse(Dimension1)) == 20 & Math.Round(double.Parse(Dimension2)) == 20 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// Lsquare rows are like the Lrectangle ones but with equal sizes; most
							// need counts 1 and at least 7. 20, 20 and 3 with counts 1 and 3 were
							// already taken by the T row.
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 25 & Math.Round(double.Parse(Dimension2)) == 25 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 25 & Math.Round(double.Parse(Dimension2)) == 25 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 5)
						{
							// This row accepts a second count of 5 or more, so counts 1 and 5 with
							// 30, 30 and 3 match here.
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 30 & Math.Round(double.Parse(Dimension2)) == 30 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 35 & Math.Round(double.Parse(Dimension2)) == 35 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 35 & Math.Round(double.Parse(Dimension2)) == 35 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 5)
						{
							// Also accepts a second count of 5 or more; 40, 40 and 3 with counts 1
							// and 6 land here.
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 40 & Math.Round(double.Parse(Dimension2)) == 40 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 45 & Math.Round(double.Parse(Dimension2)) == 45 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 5)
						{
							// 45, 45 and 4 with a second count of 5 or more; the next row, at 5,
							// asks for 7 or more.
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 45 & Math.Round(double.Parse(Dimension2)) == 45 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 5)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 5)
						{
							// 50, 50 and 5 accepts a second count of 5 or more. The square row for
							// the same values needs counts 8 and 8 and comes first, so counts 1
							// and 8 reach this row instead.
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 50 & Math.Round(double.Parse(Dimension2)) == 50 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 55 & Math.Round(double.Parse(Dimension2)) == 55 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 55 & Math.Round(double.Parse(Dimension2)) == 55 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 55 & Math.Round(double.Parse(Dimension2)) == 55 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 55 & Math.Round(double.Parse(Dimension2)) == 55 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 3.2 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							// 3.2 is compared after one-decimal rounding, so 3.16 passes here; the
							// row before takes 3.0.
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 4 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 5 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 60 & Math.Round(double.Parse(Dimension2)) == 60 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							// 60, 60 and 10 with counts 1 and 7 or more; the square rows for 60 by
							// 60 stop at 6.
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 65 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 65 & Math.Round(double.Parse(Dimension2)) == 65 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 70 & Math.Round(double.Parse(Dimension2)) == 70 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 6 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 80 & Math.Round(double.Parse(Dimension2)) == 80 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							// 80, 80 and 10 with counts 1 and 7 or more; the square rows for 80 by
							// 80 stop at 8.
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 7 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 9 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 90 & Math.Round(double.Parse(Dimension2)) == 90 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 8 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							// 100, 100 and 8 with counts 1 and 7 or more; the square row for the
							// same values needs counts 8 and 8.
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 10 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							// 100, 100 and 10 is the third row for these values, after the square
							// and HEB rows; only a first count of 1 with a second of 7 or more
							// reaches it.
							JunctionType(fCmp, ProfilLSquare);
						}
						else if (Math.Round(double.Parse(Dimension1)) == 100 & Math.Round(double.Parse(Dimension2)) == 100 & Math.Round(double.Parse(DimensionEpaisseur), 1) == 12 & int.Parse(LongueurProfil) == 1 & int.Parse(LongueurPiquage) >= 7)
						{
							string ProfilRef = "profil";
							string ProfilLSquare = "Lsquare";
							// Last catalogue row. A planar body that matches no row falls to the
							// empty else below; no label is written, and the loop moves on to the
							// next body.
							JunctionType(fCmp, ProfilLSquare);
						}
						else
						{
							//profil pas en catalogue, ignorer
						}
					}
					else
					{
						//profil pas en catalogue, ignorer
					}
				}

			}
			// Once both bodies are handled, the selection left by the measuring steps is cleared,
			// so nothing stays selected instead of the last tangent chain.
			Window.ActiveWindow.ActiveContext.Selection = null;
		}
		/// <summary>
		/// Stores the label in a custom property named JunctionType on the master of the
		/// component's content: an existing property gets its value replaced, otherwise a new one
		/// is created.
		/// </summary>
		private static void JunctionType(IComponent mycomp, string junctiontype)
		{
			Window activeWindow = Window.ActiveWindow;
			// With no active window the method returns without writing anything.
			if (activeWindow == null)
				return;

			// The value is updated in place when the key already exists; Create is reached only
			// for a master that has no JunctionType property yet.
			if (mycomp.Content.Master.CustomProperties.ContainsKey("JunctionType"))
			{
				mycomp.Content.Master.CustomProperties["JunctionType"].Value = junctiontype;
			}
			else
			{
				CustomPartProperty.Create(mycomp.Content.Master, "JunctionType", junctiontype);
			}
		}
	}
}
