/*
 * Builds a tube report from the active document. The command is enabled when either the license or
 * the trial check returns 0. Execution first collects every descendant component classified as
 * "tube", with its profile name, quantity and length, into `component`. It then groups those
 * components by profile name, totals length × quantity per profile, and counts how many stock bars
 * of the configured length are needed. The totals are written as custom properties on the first
 * component of each group and read back into `profiltype`. GetProfilType reads `component`, so it
 * must run after GetComponent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Examples
{
	internal class RapportTubeCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.RapportTube";

		public RapportTubeCapsule()
			: base(CommandName, Resources.RapportWordText, Resources.Word, Resources.RapportHint)
		{
		}

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}

		protected override void OnUpdate(Command command)
		{
			command.IsEnabled = false;

			try
			{
				LexActivator.SetProductData("YOUR_PRODUCT_DATA");
				LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

				// Check if license is genuine or valid
				int isGenuineResult = LexActivator.IsLicenseGenuine();
				int isTrialGenuine = LexActivator.IsTrialGenuine();
				// Either check returning 0 enables the command; otherwise it keeps the disabled
				// state set just above.
				if (isGenuineResult == 0 | isTrialGenuine == 0)
				{
					command.IsEnabled = true;
				}
			}
			catch (LexActivatorException) { }
		}

		protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
		{
			component = GetComponent();
			profiltype = GetProfilType();
		}

		public List<Comp> component { get; set; }

		public List<Tube> tube { get; set; }

		public List<ProfilType> profiltype { get; set; }

		public List<ProfilTypeDetails> profiltypedetails { get; set; }

		private List<Comp> GetComponent()
		{
			Document document = Window.ActiveWindow.Document;
			var window = Window.ActiveWindow;
			List<Comp> finalList = new List<Comp>();

			Part mainPart = document.MainPart;
			string ProfilName = "", tubeString1 = "", Qty = "", Length = "";
			foreach (IComponent comp1 in mainPart.GetDescendants<IComponent>())
			{
				ProfilName = ""; Qty = ""; Length = "";
				if (comp1.Content.Master.CustomProperties.ContainsKey("infos"))
				{
					// The "infos" property is deleted from every descendant, before the filter, so
					// components that are not tubes lose it too.
					comp1.Content.Master.CustomProperties["infos"].Delete();
				}
				// Components without a "classification" property, or with an "Occ" property, are
				// left out of the report.
				if (comp1.Content.Master.CustomProperties.ContainsKey("classification") == false || comp1.Content.Master.CustomProperties.ContainsKey("Occ"))
				{
					continue;
				}
				else
				{
					if (comp1.Content.Master.CustomProperties.ContainsKey("classification"))
					{
						if (comp1.Content.Master.CustomProperties["classification"].Value.ToString() != "tube")
						{
							continue;
						}
						if (comp1.Content.Master.CustomProperties["classification"].Value.ToString() == "tube")
						{
							tubeString1 = comp1.Content.Master.CustomProperties["classification"].Value.ToString();
						}
					}
					if (comp1.Content.Master.CustomProperties.ContainsKey("ProfilName"))
					{
						ProfilName = comp1.Content.Master.CustomProperties["ProfilName"].Value.ToString();
					}
					// A missing property leaves its field as an empty string, which later parses
					// as 0.
					if (comp1.Content.Master.CustomProperties.ContainsKey("Longueur"))
					{
						Length = comp1.Content.Master.CustomProperties["Longueur"].Value.ToString();
					}
					if (comp1.Content.Master.CustomProperties.ContainsKey("Qty"))
					{
						Qty = comp1.Content.Master.CustomProperties["Qty"].Value.ToString();
					}
					// CompID is set to 1 for every entry.
					finalList.Add(new Comp { CompID = 1, Name = comp1.Content.Master.Name, CompSpaceClaim = comp1, ProfilName = ProfilName, Classification = tubeString1, Qty = Qty, Length = Length });
				}
			}
			return finalList;
		}
		private List<ProfilType> GetProfilType()
		{
			List<ProfilType> profiltypedetails = new List<ProfilType>();
			List<Comp> finalList = component;

			List<string> TubeString2 = new List<string>();
			Dictionary<string, List<IComponent>> profilListTo = new Dictionary<string, List<IComponent>>();
			double totalLongueur = 0;
			foreach (Comp comp2 in finalList)
			{
				double longueurBarre = 0;
				// An empty setting leaves longueurBarre at 0, which skips the bar loop so each
				// profile reports one bar.
				if (Properties.Settings.Default.textBoxCostLongBarre != "")
				{
					// NumberStyles.None accepts digits only: "6000" parses, but a sign, separator
					// or decimal point throws FormatException.
					longueurBarre = Double.Parse(Properties.Settings.Default.textBoxCostLongBarre, NumberStyles.None);
				}
				double qty = 0;
				double longueur = 0;
				// Only the first component of each profile name starts a group; later ones were
				// already counted inside that group.
				if (TubeString2.Contains(comp2.ProfilName))
				{
					continue;
				}
				if (!comp2.Classification.Contains("tube"))
				{
					continue;
				}
				TubeString2.Add(comp2.ProfilName.ToString());

				var listProfil = new List<IComponent>();

				listProfil.Add(comp2.CompSpaceClaim);
				// A failed parse sets the value to 0, so that component adds nothing to the total.
				Double.TryParse(comp2.Qty, out qty);
				Double.TryParse(comp2.Length, out longueur);
				string tempStr = comp2.ProfilName;
				// Assigned rather than added, which restarts the running total for each new
				// profile group.
				totalLongueur = longueur * qty;

				foreach (Comp comp3 in finalList)
				{
					if (!comp3.Classification.Contains("tube"))
					{
						continue;
					}
					// Compared by reference so the first component is not counted twice.
					if (comp2.CompSpaceClaim == comp3.CompSpaceClaim)
					{
						continue;
					}
					string tempStr2 = comp3.ProfilName;
					if (tempStr == tempStr2)
					{
						listProfil.Add(comp3.CompSpaceClaim);
						Double.TryParse(comp3.Qty, out qty);
						Double.TryParse(comp3.Length, out longueur);
						totalLongueur += qty * longueur;
					}
				}
				double barre = 1;
				// The smallest bar count whose total length reaches the sum, e.g. bar 6000 and
				// total 13500: 1×6000 and 2×6000 are short, 3×6000 covers it, giving 3.
				while (longueurBarre > 0 && barre * longueurBarre < totalLongueur)
				{
					barre++;
				}
				// The group results are stored on the first component's part master, and the loop
				// below reads them back from index 0 of each list.
				CustomPartProperty.Create(comp2.CompSpaceClaim.Content.Master, "NbBarre", barre.ToString());
				CustomPartProperty.Create(comp2.CompSpaceClaim.Content.Master, "TotalLength", totalLongueur.ToString());
				// Keys are unique because repeated profile names were skipped above.
				profilListTo.Add(comp2.ProfilName, listProfil);

			}
			foreach (KeyValuePair<string, List<IComponent>> profil1 in profilListTo)
				profiltypedetails.Add(new ProfilType { ProfilName = profil1.Key.ToString(), ListProfilComp = profil1.Value, NbBarres = profil1.Value[0].Content.Master.CustomProperties["NbBarre"].Value.ToString(), TotalLength = profil1.Value[0].Content.Master.CustomProperties["TotalLength"].Value.ToString() });
			return profiltypedetails;
		}
	}
}
