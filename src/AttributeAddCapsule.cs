/*
 * Tags the selected planar face with a text attribute named "test" and shows the resulting value
 * in message boxes. The command is enabled while any window is active. Running it reads the single
 * selection of the active context and stops silently unless that is a face with planar geometry
 * and a selection point. It then writes the attribute, asks a Yes/No question and may overwrite
 * it.
 */
namespace SpaceClaim.Api.V22.Examples
{
	using System.Drawing;
	using System.Windows.Forms;
	using Extensibility;
	using Geometry;
	using Interaction;

	internal class AttributeAddCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.AttributeAdd";

		public AttributeAddCapsule()
			: base(CommandName, "AddAtt", null, "Add attribut")
		{ }

		protected override void OnUpdate(Command command)
		{
			command.IsEnabled =Window.ActiveWindow != null;
		}

		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			CreateHole();
		}

		private static void CreateHole()
		{
			Window w = Window.ActiveWindow;
			if (w == null)
				return;

			InteractionContext context = w.ActiveContext;

			IDesignFace desface = context.SingleSelection as IDesignFace;//selection de la face
			
			if (desface == null)
				return;

			DesignFace face = desface.Master;
			SpaceClaim.Api.V22.Modeler.Face shape = face.Shape;
			

			Plane planeFace = shape.GetGeometry<Plane>();
			if (planeFace == null)
				return;

			if (!context.GetSelectionPoint(desface).HasValue)//test du point de selection
				return;
			((DocObject)desface.Master).SetTextAttribute("test", "pas de jonction");
			string solValue = "No junction";
			MessageBox.Show(solValue);
			DialogResult result = MessageBox.Show("Add attribute coupe droite ?","Warning", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
			((DocObject)desface.Master).SetTextAttribute("test", "Coupe droite");//definition de l'attribut a la face selectionée
			// On Yes the attribute is overwritten and read back into solValue, so the last message
			// shows the stored value rather than the literal.
			bool recupValue = ((DocObject)desface.Master).TryGetTextAttribute("test", out solValue);//recuperer la valeur de l'attribut
			if (recupValue== false)
				MessageBox.Show("no attribute");
			}
			MessageBox.Show(solValue);

		}

	}
}
