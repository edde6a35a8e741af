using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using CacheAspect.Attributes.Cache;

namespace TestCache
{
    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestMethod1()
        {
        }
    }

    class UserRepository
    {
        /// <summary>
        /// Results are cached under this fixed key. Other cached methods must use a different key,
        /// or they would share one entry.
        /// </summary>
        [Cacheable("GetAllUses")]
        List<User> GetAllUsers()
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
