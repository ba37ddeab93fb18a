//! The uniffi C ABI: buffers, call status, futures, object handles and listener vtables.

use std::collections::HashMap;
use std::sync::atomic::{AtomicU64, Ordering};
use std::sync::Mutex;

use crate::wire::{Reader, Writer};

pub const CONTRACT_VERSION: u32 = 30;

#[repr(C)]
#[derive(Clone, Copy)]
pub struct RustBuffer {
    pub capacity: u64,
    pub len: u64,
    pub data: *mut u8,
}

unsafe impl Send for RustBuffer {}

impl RustBuffer {
    pub fn from_vec(bytes: Vec<u8>) -> RustBuffer {
        let mut bytes = std::mem::ManuallyDrop::new(bytes);
        RustBuffer { capacity: bytes.capacity() as u64, len: bytes.len() as u64, data: bytes.as_mut_ptr() }
    }

    pub fn empty() -> RustBuffer {
        RustBuffer::from_vec(Vec::new())
    }

    /// Takes the bytes back, freeing the buffer.
    pub fn into_vec(self) -> Vec<u8> {
        if self.data.is_null() {
            return Vec::new();
        }
        unsafe { Vec::from_raw_parts(self.data, self.len as usize, self.capacity as usize) }
    }
}

#[repr(C)]
pub struct ForeignBytes {
    pub len: i32,
    pub data: *const u8,
}

#[repr(C)]
pub struct RustCallStatus {
    pub code: i8,
    pub error_buf: RustBuffer,
}

/// A failed call: the ZenlerioError variant (1-based tag) and its message.
#[derive(Debug, Clone)]
pub struct Error {
    pub tag: i32,
    pub message: String,
}

pub type Res<T> = Result<T, Error>;

pub fn err<T>(tag: i32, message: impl Into<String>) -> Res<T> {
    Err(Error { tag, message: message.into() })
}

impl Error {
    fn into_buffer(self) -> RustBuffer {
        let mut w = Writer::new();
        w.i32(self.tag);
        w.string(&self.message);
        w.finish()
    }
}

pub fn set_error(status: &mut RustCallStatus, error: Error) {
    status.code = 1;
    status.error_buf = error.into_buffer();
}

/// Runs a synchronous call, reporting an error through the call status.
pub fn call<T: Default>(status: &mut RustCallStatus, f: impl FnOnce() -> Res<T>) -> T {
    match f() {
        Ok(value) => value,
        Err(error) => {
            set_error(status, error);
            T::default()
        }
    }
}

pub fn text(buf: RustBuffer) -> String {
    String::from_utf8(buf.into_vec()).unwrap_or_default()
}

pub fn reader(buf: RustBuffer) -> Reader {
    Reader::new(buf.into_vec())
}

#[no_mangle]
pub extern "C" fn ffi_zenlerio_ffi_uniffi_contract_version() -> u32 {
    CONTRACT_VERSION
}

#[no_mangle]
pub extern "C" fn ffi_zenlerio_ffi_rustbuffer_alloc(size: u64, _status: &mut RustCallStatus) -> RustBuffer {
    RustBuffer::from_vec(vec![0u8; size as usize])
}

#[no_mangle]
pub unsafe extern "C" fn ffi_zenlerio_ffi_rustbuffer_from_bytes(bytes: ForeignBytes, _status: &mut RustCallStatus) -> RustBuffer {
    let slice = if bytes.data.is_null() { &[][..] } else { std::slice::from_raw_parts(bytes.data, bytes.len as usize) };
    RustBuffer::from_vec(slice.to_vec())
}

#[no_mangle]
pub extern "C" fn ffi_zenlerio_ffi_rustbuffer_free(buf: RustBuffer, _status: &mut RustCallStatus) {
    drop(buf.into_vec());
}

#[no_mangle]
pub extern "C" fn ffi_zenlerio_ffi_rustbuffer_reserve(buf: RustBuffer, additional: u64, _status: &mut RustCallStatus) -> RustBuffer {
    let mut bytes = buf.into_vec();
    bytes.reserve(additional as usize);
    RustBuffer::from_vec(bytes)
}

// ---------------------------------------------------------------------------------------------
// Futures. Every call here finishes at once, so a future holds its result from the start and
// the first poll reports it ready.

pub enum Value {
    Void,
    I8(i8),
    U64(u64),
    Buf(RustBuffer),
}

impl Value {
    pub fn bool(value: bool) -> Value {
        Value::I8(value as i8)
    }
}

static NEXT: AtomicU64 = AtomicU64::new(1);

pub fn next_id() -> u64 {
    NEXT.fetch_add(1, Ordering::Relaxed)
}

static FUTURES: Mutex<Option<HashMap<u64, Res<Value>>>> = Mutex::new(None);

/// Runs the work now and hands back a future handle holding its result.
pub fn future(work: impl FnOnce() -> Res<Value>) -> u64 {
    let result = work();
    let handle = next_id();
    FUTURES.lock().unwrap().get_or_insert_with(HashMap::new).insert(handle, result);
    handle
}

fn take_future(handle: u64) -> Option<Res<Value>> {
    FUTURES.lock().unwrap().get_or_insert_with(HashMap::new).remove(&handle)
}

type Continuation = extern "C" fn(u64, i8);

macro_rules! future_family {
    ($poll:ident, $cancel:ident, $free:ident, $complete:ident, $ty:ty, $pick:expr) => {
        #[no_mangle]
        pub extern "C" fn $poll(_handle: u64, callback: Continuation, data: u64) {
            callback(data, 0);
        }
        #[no_mangle]
        pub extern "C" fn $cancel(_handle: u64) {}
        #[no_mangle]
        pub extern "C" fn $free(handle: u64) {
            if let Some(Ok(Value::Buf(buf))) = take_future(handle) {
                drop(buf.into_vec());
            }
        }
        #[no_mangle]
        pub extern "C" fn $complete(handle: u64, status: &mut RustCallStatus) -> $ty {
            let pick: fn(Value) -> $ty = $pick;
            match take_future(handle) {
                Some(Ok(value)) => pick(value),
                Some(Err(error)) => {
                    set_error(status, error);
                    Default::default()
                }
                None => {
                    set_error(status, Error { tag: 19, message: "unknown future".into() });
                    Default::default()
                }
            }
        }
    };
}

impl Default for RustBuffer {
    fn default() -> Self {
        RustBuffer { capacity: 0, len: 0, data: std::ptr::null_mut() }
    }
}

future_family!(ffi_zenlerio_ffi_rust_future_poll_void, ffi_zenlerio_ffi_rust_future_cancel_void,
    ffi_zenlerio_ffi_rust_future_free_void, ffi_zenlerio_ffi_rust_future_complete_void, (), |_| ());
future_family!(ffi_zenlerio_ffi_rust_future_poll_i8, ffi_zenlerio_ffi_rust_future_cancel_i8,
    ffi_zenlerio_ffi_rust_future_free_i8, ffi_zenlerio_ffi_rust_future_complete_i8, i8,
    |v| if let Value::I8(x) = v { x } else { 0 });
future_family!(ffi_zenlerio_ffi_rust_future_poll_u32, ffi_zenlerio_ffi_rust_future_cancel_u32,
    ffi_zenlerio_ffi_rust_future_free_u32, ffi_zenlerio_ffi_rust_future_complete_u32, u32, |_| 0);
future_family!(ffi_zenlerio_ffi_rust_future_poll_u64, ffi_zenlerio_ffi_rust_future_cancel_u64,
    ffi_zenlerio_ffi_rust_future_free_u64, ffi_zenlerio_ffi_rust_future_complete_u64, u64,
    |v| if let Value::U64(x) = v { x } else { 0 });
future_family!(ffi_zenlerio_ffi_rust_future_poll_rust_buffer, ffi_zenlerio_ffi_rust_future_cancel_rust_buffer,
    ffi_zenlerio_ffi_rust_future_free_rust_buffer, ffi_zenlerio_ffi_rust_future_complete_rust_buffer, RustBuffer,
    |v| if let Value::Buf(x) = v { x } else { RustBuffer::empty() });

// ---------------------------------------------------------------------------------------------
// Listener vtables: { free, clone, method }, registered once by the bindings.

#[repr(C)]
pub struct VTable {
    pub free: extern "C" fn(u64),
    pub clone: extern "C" fn(u64) -> u64,
    pub method: *const std::ffi::c_void,
}

#[derive(Clone, Copy, PartialEq, Eq, Hash, Debug)]
pub enum Iface {
    Download,
    Encryption,
    Feed,
    IdentityChange,
    LiveLocation,
    OwnStatus,
    RoomList,
    SyncStatus,
    Timeline,
    Typing,
    Verification,
    VerificationRequest,
}

struct Tables(HashMap<Iface, usize>);

static VTABLES: Mutex<Option<Tables>> = Mutex::new(None);

fn vtable(iface: Iface) -> Option<&'static VTable> {
    let guard = VTABLES.lock().unwrap();
    let address = *guard.as_ref()?.0.get(&iface)?;
    Some(unsafe { &*(address as *const VTable) })
}

fn register(iface: Iface, table: *const VTable) {
    VTABLES.lock().unwrap().get_or_insert_with(|| Tables(HashMap::new())).0.insert(iface, table as usize);
}

macro_rules! init_vtable {
    ($name:ident, $iface:expr) => {
        #[no_mangle]
        pub extern "C" fn $name(table: *const VTable) {
            register($iface, table);
        }
    };
}

init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_downloadlistener, Iface::Download);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_encryptionlistener, Iface::Encryption);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_feedlistener, Iface::Feed);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_identitychangelistener, Iface::IdentityChange);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_livelocationlistener, Iface::LiveLocation);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_ownstatuslistener, Iface::OwnStatus);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_roomlistlistener, Iface::RoomList);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_syncstatuslistener, Iface::SyncStatus);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_timelinelistener, Iface::Timeline);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_typinglistener, Iface::Typing);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationlistener, Iface::Verification);
init_vtable!(uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationrequestlistener, Iface::VerificationRequest);

/// A listener the bindings handed over: its interface and its handle on the foreign side.
#[derive(Clone, Copy, Debug)]
pub struct Listener {
    pub iface: Iface,
    pub handle: u64,
}

/// What a call to a listener carries, in the order of its method's parameters.
pub enum Arg {
    Buf(Vec<u8>),
    U64(u64),
}

type OneBuf = extern "C" fn(u64, RustBuffer, *mut std::ffi::c_void, *mut RustCallStatus);
type TwoBuf = extern "C" fn(u64, RustBuffer, RustBuffer, *mut std::ffi::c_void, *mut RustCallStatus);
type U64Buf = extern "C" fn(u64, u64, RustBuffer, *mut std::ffi::c_void, *mut RustCallStatus);
type OneU64 = extern "C" fn(u64, u64, *mut std::ffi::c_void, *mut RustCallStatus);

impl Listener {
    /// Calls the listener's one method. Must not run while the state lock is held, since the
    /// foreign side may call back in.
    pub fn call(&self, args: Vec<Arg>) {
        let Some(table) = vtable(self.iface) else { return };
        let mut status = RustCallStatus { code: 0, error_buf: RustBuffer::default() };
        let out = std::ptr::null_mut();
        unsafe {
            match args.as_slice() {
                [Arg::Buf(a)] => {
                    let f: OneBuf = std::mem::transmute(table.method);
                    f(self.handle, RustBuffer::from_vec(a.clone()), out, &mut status)
                }
                [Arg::Buf(a), Arg::Buf(b)] => {
                    let f: TwoBuf = std::mem::transmute(table.method);
                    f(self.handle, RustBuffer::from_vec(a.clone()), RustBuffer::from_vec(b.clone()), out, &mut status)
                }
                [Arg::U64(a), Arg::Buf(b)] => {
                    let f: U64Buf = std::mem::transmute(table.method);
                    f(self.handle, *a, RustBuffer::from_vec(b.clone()), out, &mut status)
                }
                [Arg::U64(a)] => {
                    let f: OneU64 = std::mem::transmute(table.method);
                    f(self.handle, *a, out, &mut status)
                }
                _ => {}
            }
        }
        if status.code != 0 {
            drop(status.error_buf.into_vec());
        }
    }

    pub fn free(&self) {
        if let Some(table) = vtable(self.iface) {
            (table.free)(self.handle);
        }
    }
}
