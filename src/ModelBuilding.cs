/*
 * Pairs a building with the list of its sub-object rows.
 */
using System.Collections.Generic;

namespace Model
{
	public class ModelBuilding
	{
		public ModelObject modelObject;
		public List<ModelSubObject> modelSubObject;
	}
}
