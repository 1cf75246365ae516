/*
 * Provides one lazily created MagParameters instance, created under a lock so concurrent first
 * reads share the same object.
 */
using SELBELIO;

namespace GarnovoConfiguration.Model
{
	internal sealed class MagParameters : MagCommand
	{
		private static readonly object _syncRoot = new object();
		private static MagParameters _magParameters;

		public static MagParameters Instance
		{
			get
			{
				lock (_syncRoot)
				{
					return _magParameters ?? (_magParameters = new MagParameters());
				}
			}
		}
	}
}
