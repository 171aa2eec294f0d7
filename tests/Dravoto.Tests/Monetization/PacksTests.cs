/*
 * Serves packs as both license storage and license checker. Storage is one field, and the checker
 * accepts only KEY-1 and fails the one check named in _failingCheck. Raising LicenseInvalid lets a
 * test report the stored key as invalid. The tests cover activation, refused keys, and losing an
 * installed license.
 */
using System;
using Common.Tools.License;
using Monetization.Packs;
using Xunit;

namespace Dravoto.Tests.Monetization
{
	public class PacksTests : ILicenseStorage, ILicenseChecker
	{
		private string _storedKey;
		/// <summary>
		/// Names the one check that fails: expired, blacklisted or anotherPC. Null fails none of
		/// them.
		/// </summary>
		private string _failingCheck;

		string ILicenseStorage.Read() => _storedKey;
		void ILicenseStorage.Save(string key) => _storedKey = key;
		void ILicenseStorage.Delete() => _storedKey = null;

		bool ILicenseChecker.IsKeyValid(string key) => key == "KEY-1";
		bool ILicenseChecker.IsKeyExpired(string key) => _failingCheck == "expired";
		bool ILicenseChecker.IsKeyBlacklisted(string key) => _failingCheck == "blacklisted";
		bool ILicenseChecker.IsKeyActivatedOnAnotherPC(string key) => _failingCheck == "anotherPC";
		public event EventHandler LicenseInvalid;

		[Fact]
		public void KeyTheCheckerAcceptsActivatesThePackAndIsStored()
		{
			var pack = new GoldPack(this, this);
			IPack activated = null;
			pack.Activated += p => activated = p;

			pack.Activate("KEY-1");

			Assert.True(pack.IsInstalled);
			Assert.Same(pack, activated);
			Assert.Equal("KEY-1", _storedKey);
			Assert.Equal("KEY-1", pack.GetLicense().Key);
			// Activating a pack that is already installed is expected to throw.
			Assert.Throws<InvalidOperationException>(() => pack.Activate("KEY-1"));
		}

		[Theory]
		[InlineData("KEY-2", null)]
		[InlineData("KEY-1", "expired")]
		[InlineData("KEY-1", "blacklisted")]
		[InlineData("KEY-1", "anotherPC")]
		public void KeyTheCheckerRefusesIsIgnored(string key, string failingCheck)
		{
			_failingCheck = failingCheck;
			var pack = new MegaPack(this, this);
			// Throws if Activated is raised, so a refused key that still activates the pack fails
			// the test.
			pack.Activated += p => throw new InvalidOperationException("activated");

			pack.Activate(key);

			Assert.False(pack.IsInstalled);
			Assert.Null(_storedKey);
		}

		[Fact]
		public void StoredKeyInstallsThePackUntilTheCheckerReportsItInvalid()
		{
			_storedKey = "KEY-1";
			var pack = new MediaAccessPack(this, this);
			Assert.True(pack.IsInstalled);

			// Raising LicenseInvalid is expected to delete the stored key. A new pack over the
			// same storage then finds no key and is not installed.
			LicenseInvalid?.Invoke(this, EventArgs.Empty);

			Assert.Null(_storedKey);
			Assert.False(new BasePack(this, this).IsInstalled);
		}
	}
}
