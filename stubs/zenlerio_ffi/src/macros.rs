//! Shapes shared by the exported functions.

/// Defines an async export: the work runs at once and its result waits in a future.
#[macro_export]
macro_rules! async_export {
    ($name:ident ( $($arg:ident : $ty:ty),* ) $body:block) => {
        #[no_mangle]
        pub extern "C" fn $name($($arg: $ty),*) -> u64 {
            $crate::ffi::future(move || $body)
        }
    };
}

/// Defines an async client method: `s` is the state, `c` the client and `me` its account.
#[macro_export]
macro_rules! client_method {
    ($name:ident ( $($arg:ident : $ty:ty),* ) |$s:ident, $c:ident, $me:ident| $body:block) => {
        async_export!($name(ptr: u64 $(, $arg: $ty)*) {
            $crate::core::with(|$s| {
                let $c = $s.client(ptr)?;
                #[allow(unused_variables)]
                let $me = $s.me($c)?;
                $body
            })
        });
    };
}


/// Defines the clone and free functions of an object: each handle is one reference.
#[macro_export]
macro_rules! object_lifetime {
    ($clone:ident, $free:ident) => {
        #[no_mangle]
        pub extern "C" fn $clone(handle: u64, status: &mut $crate::ffi::RustCallStatus) -> u64 {
            $crate::ffi::call(status, || $crate::core::with(|s| Ok(s.clone_handle(handle))))
        }
        #[no_mangle]
        pub extern "C" fn $free(handle: u64, status: &mut $crate::ffi::RustCallStatus) {
            $crate::ffi::call(status, || $crate::core::with(|s| { s.free_handle(handle); Ok(()) }))
        }
    };
}

