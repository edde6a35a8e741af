/*
 * Tests expect Cacheable methods to return a stored result when called again with the same key,
 * and to run their body only when the key changes. Calls makes this visible: every body increments
 * one per-instance counter, so a repeated number means the body was skipped. The attribute
 * settings change what forms the key: all arguments, none, a user's Id, a named property, or the
 * arguments not marked Ignore.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using CacheAspect.Attributes;
using CacheAspect.Attributes.Cache;
using CacheAspect.Reflection;

namespace TestCache
{
    [TestClass]
    public class CacheableTests
    {
        [TestMethod]
        public void GetAllUsersReturnsTheStoredList()
        {
            var repository = new UserRepository();
            // Each body builds a new list, so AreSame passes only if the second call's object came
            // from the cache.
            Assert.AreSame(repository.GetAllUsers(), repository.GetAllUsers());
        }

        [TestMethod]
        public void SameArgumentsReturnTheStoredResult()
        {
            var calls = new Calls();
            // Key 2 runs the body and gives 1, the repeat returns the stored 1, and key 3 runs the
            // body again, giving 2.
            Assert.AreEqual(1, calls.ByValue(2));
            Assert.AreEqual(1, calls.ByValue(2));
            Assert.AreEqual(2, calls.ByValue(3));
        }

        [TestMethod]
        public void IgnoreParametersKeepsOneEntry()
        {
            var calls = new Calls();
            Assert.AreEqual(1, calls.ByNothing(1));
            Assert.AreEqual(1, calls.ByNothing(2));
        }

        [TestMethod]
        public void UseIdMakesTheKey()
        {
            var calls = new Calls();
            Assert.AreEqual(1, calls.ById(new User { Id = 1 }));
            Assert.AreEqual(1, calls.ById(new User { Id = 1 }));
            Assert.AreEqual(2, calls.ById(new User { Id = 2 }));
        }

        [TestMethod]
        public void UsePropertyMakesTheKeyWithTheOtherArguments()
        {
            var calls = new Calls();
            Assert.AreEqual(1, calls.ByLastName(new User { LastName = "Lee" }, 1));
            Assert.AreEqual(1, calls.ByLastName(new User { LastName = "Lee" }, 1));
            Assert.AreEqual(2, calls.ByLastName(new User { LastName = "Ray" }, 1));
            // The int argument still counts: "Lee" with 2 is a new key, so the body runs a third
            // time.
            Assert.AreEqual(3, calls.ByLastName(new User { LastName = "Lee" }, 2));
        }

        [TestMethod]
        public void IgnoredParameterIsLeftOutOfTheKey()
        {
            var calls = new Calls();
            Assert.AreEqual(1, calls.ByFirst(1, 2));
            // y changes from 2 to 5 and the stored 1 comes back, so y is left out of the key.
            Assert.AreEqual(1, calls.ByFirst(1, 5));
        }

        [TestMethod]
        public void GetValueIgnoresTheCaseOfTheName()
        {
            var user = new User { FirstName = "Ann" };
            var helper = new ObjectPropertyReflectHelper();
            Assert.AreEqual("Ann", helper.GetValue(user, "firstname"));
            // User has no Age property, and the test expects this lookup to throw
            // NullReferenceException.
            Assert.ThrowsExactly<System.NullReferenceException>(() => helper.GetValue(user, "Age"));
        }
    }

    /// <summary>
    /// Each body returns how many times this instance's bodies ran.
    /// </summary>
    class Calls
    {
        /// <summary>
        /// All five methods share this counter, and it starts at zero for each new Calls.
        /// </summary>
        int _runs;

        [Cacheable("ByValue")]
        public int ByValue(int x) { return ++this._runs; }

        [Cacheable("ByNothing", CacheSettings.IgnoreParameters)]
        public int ByNothing(int x) { return ++this._runs; }

        [Cacheable("ById", CacheSettings.UseId)]
        public int ById(User user) { return ++this._runs; }

        [Cacheable("ByLastName", CacheSettings.UseProperty)]
        public int ByLastName([UseProperty("LastName")] User user, int x) { return ++this._runs; }

        [Cacheable("ByFirst")]
        public int ByFirst(int x, [CacheAspect.Attributes.Ignore] int y) { return ++this._runs; }
    }

    class UserRepository
    {
        [Cacheable("GetAllUses")]
        public List<User> GetAllUsers()
        {
            return new List<User>();
        }

        void DeleteUserById(int Id)
        {

        }

        User GetUserById(int Id)
        {
            return new User();
        }
    }

    class User
    {
        public int Id { set; get; }
        public string FirstName { set; get; }
        public string LastName { set; get; }
    }
}
